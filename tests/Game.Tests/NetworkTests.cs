using Net;
using rallario;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void ListenerGetsTheDecodedReplyAndAnUnheardReplyIsDropped()
    {
        GameRun.Restart();
        new PlayerHost.Player(GameRun.NewDataFolder());
        int heard = 0;
        CSRandNameRes reply = null;
        // Counts the calls and decodes the body as the name reply.
        HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, msg => { heard++; reply = msg.Body<CSRandNameRes>(); });

        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq { Sex = 1 });
        // One frame is enough for the reply to reach the listener.
        EngineHost.Frame();
        Assert.Equal(1, heard);
        Assert.Equal(0, reply.RetCode);
        Assert.False(string.IsNullOrEmpty(reply.Name));

        // No listener is added for this reply, so heard stays 1. The dropped reply must raise no
        // error.
        HttpHelper.HH.SendMsg(CSCmdType.CS_CREATE_ROLE_REQ, new CSCreateRoleReq());
        EngineHost.Frame();
        Assert.Equal(1, heard);
        Assert.Empty(EngineHost.Errors);
    }
}
