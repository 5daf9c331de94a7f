// Saved and sent by name (server file names and the countryCode field).
public enum CountryCode
{
    krw,
    usd,
    jpy
}
