// FIFO checks FI where its callers set FadeIn.
public enum FIFOType
{
    FadeIn,
    FadeOut,
    FI = FadeIn
}
