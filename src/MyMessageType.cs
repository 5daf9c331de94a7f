namespace AssemblyCSharp
{
    // Names for the mail types, compared with MessageData._Type.
    public static class MyMessageType
    {
        public const MessageDataType Item = MessageDataType.Item;
    }
}
