using System;
using System.IO;
using ProtoBuf;
using rallario;

namespace Net
{
    /// <summary>
    /// One reply from the game server: its header (the reply's command code and the server time)
    /// and the still encoded body, which Body decodes as the type the listener expects.
    /// </summary>
    public class Message
    {
        public MsgHead Head;
        private byte[] body;

        public Message(MsgHead head, byte[] body)
        {
            Head = head;
            this.body = body;
        }

        /// <summary>
        /// Decodes the body afresh on each call. A body that is not a T reads as null, as a reply that
        /// never came.
        /// </summary>
        public T Body<T>() where T : class
        {
            try
            {
                return Serializer.Deserialize<T>(new MemoryStream(body));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
