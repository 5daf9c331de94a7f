// MyUtil draws the first three at random; the name builds the story key.
public enum DeliveryType
{
    MiddleText,
    MiddleStage,
    Boss_JustDelivery
}
