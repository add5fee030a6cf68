/*
 * Relays short text commands between host and client through RPCs on a NetworkView. Incoming
 * commands queue in arrival order: cmds holds those the host receives and cmdc holds those a
 * client receives. Hostgame reads them one at a time through getcmds or getcmdc. A separate
 * message list keeps the last five entries and joins them into one newline-separated string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Message : MonoBehaviour
{
    private NetworkView netv;
    private List<string> msg = new List<string>();
    private List<string> cmds = new List<string>();
    private List<string> cmdc = new List<string>();
    private string msgtxt = "123";

    private void Start()
    {
        netv = GetComponent<NetworkView>();
    }

    [RPC]
    void ReciveMessage(string msg, NetworkMessageInfo info)
    {
        this.msg.Add(msg);
        changemsg();
    }

    [RPC]
    void ReceiveCommands(string msg, NetworkMessageInfo info)
    {
        cmds.Add(msg);
    }

    [RPC]
    void ReceiveCommandc(string msg, NetworkMessageInfo info)
    {
        cmdc.Add(msg);
    }

    /// <summary>
    /// The host sends to every other peer, into their cmdc queue. A client sends only to the
    /// server, into its cmds queue, so each side reads the queue the other fills.
    /// </summary>
    public void sendcmd(string str)
    {
        if (Network.peerType == NetworkPeerType.Server)
        {
            netv.RPC("ReceiveCommandc", RPCMode.Others, str);
        }
        else
        {
            netv.RPC("ReceiveCommands", RPCMode.Server, str);
        }
    }

    /// <summary>
    /// Each get method removes and returns the oldest entry, or returns null when its queue is
    /// empty.
    /// </summary>
    public string getmsg()
    {
        if (msg.Count > 0)
        {
            string first = msg[0];
            msg.RemoveAt(0);
            return first;
        }
        return null;
    }

    public string getcmds()
    {
        if (cmds.Count > 0)
        {
            string first = cmds[0];
            cmds.RemoveAt(0);
            return first;
        }
        return null;
    }

    public string getcmdc()
    {
        if (cmdc.Count > 0)
        {
            string first = cmdc[0];
            cmdc.RemoveAt(0);
            return first;
        }
        return null;
    }

    /// <summary>
    /// Runs after every single add, so removing one entry keeps the list at five or fewer.
    /// </summary>
    private void changemsg()
    {
        if (msg.Count > 5)
        {
            msg.RemoveAt(0);
        }
        msgtxt = string.Empty;
        for (int i=0;i<msg.Count;i++)
        {
            msgtxt += msg[i] + "\n";
        }
    }
}
