/*
 * Holds game-wide settings as static fields. fenzy and fenjy are speed percentages that start at
 * 100 and are read every frame by the unit scripts.
 */
using UnityEngine;

public class playdata {
	public static bool isfanji;
	public static int myzu = 2;
	public static int fanjidmg = 10;
	public static int fenzy = 100;
	public static int fenjy = 100;
	public static int cpid = 1;
	public static bool isnet = true;
	public static bool af;
	public static bool issdon = true;
	public static bool henet;
	public static bool zhiy;
	public static int nandu;
	public static int lg;
}
