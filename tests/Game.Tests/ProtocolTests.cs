using System.IO;
using ProtoBuf;
using rallario;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void RequestKeepsItsFieldsAndLeavesAnUnsetOptionalUnset()
    {
        var req = new CSUploadUserPhoneReq { phone_num = "13800000000", active_type = 3, consumer_info = "Li", active_id = 7 };
        var stream = new MemoryStream();
        Serializer.Serialize(stream, req);
        // The stream is rewound so the same bytes are read back.
        stream.Position = 0;
        var back = Serializer.Deserialize<CSUploadUserPhoneReq>(stream);

        Assert.Equal("13800000000", back.phone_num);
        Assert.Equal(3, back.active_type);
        Assert.Equal("Li", back.consumer_info);
        // An optional field set before serializing comes back marked as specified.
        Assert.True(back.active_idSpecified);
        Assert.Equal(7, back.active_id);
        // Fields never set stay unspecified after the round trip.
        Assert.False(back.reward_infoSpecified);
        Assert.False(back.addressSpecified);
    }
}
