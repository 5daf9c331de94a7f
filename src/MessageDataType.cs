/// <summary>
/// Kinds of message data; Item is the only value so far.
/// </summary>
public enum MessageDataType
{
    Item
}
