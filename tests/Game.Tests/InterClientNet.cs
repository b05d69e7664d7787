using System;
using System.Collections.Generic;
using System.Threading;
using GameServerStub;
using InterMsg;
using InterPacket;
using Xunit;

/// <summary>
/// An InterClient connected to the server stand-in on a free port, with the events it raises.
/// </summary>
public class InterClientNet : IDisposable
{
    public TcpGameServer Server = new TcpGameServer();
    public InterClient Client = new InterClient();
    public List<KeyValuePair<eMsg, object>> Events = new List<KeyValuePair<eMsg, object>>();
    Action<int, object> mListener;

    public InterClientNet()
    {
        Server.Start(0);
        mListener = (type, arg) =>
        {
            lock (Events)
            {
                Events.Add(new KeyValuePair<eMsg, object>((eMsg)type, arg));
                Monitor.PulseAll(Events);
            }
        };
        InterClientEvent.AddListener(mListener);
        Assert.True(Client.Connect("127.0.0.1", Server.Port));
        Assert.True(Server.WaitClient());
    }

    /// <summary>The args of the events of this type once there are count of them.</summary>
    public List<object> WaitEvents(eMsg type, int count = 1)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        lock (Events)
        {
            while (true)
            {
                List<object> found = Events.FindAll(e => e.Key == type).ConvertAll(e => e.Value);
                if (found.Count >= count || DateTime.Now > end)
                    return found;
                Monitor.Wait(Events, 100);
            }
        }
    }

    public void Send(InterMsgId cmd, params object[] fields)
    {
        Server.Send((int)cmd, fields);
    }

    /// <summary>The 51 ints of an item slot notice: slot, type, show flags, the rest counting up from 1000.</summary>
    public static object[] Slot(int index, int type, int showFlags = 7)
    {
        object[] f = new object[51];
        for (int i = 0; i < f.Length; i++)
            f[i] = 1000 + i;
        f[0] = index;
        f[1] = type;
        f[14] = showFlags;
        return f;
    }

    public void Dispose()
    {
        InterClientEvent.RemoveListener(mListener);
        Client.Closed();
        Server.Stop();
    }
}
