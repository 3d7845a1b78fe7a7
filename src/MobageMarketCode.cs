/*
 * Converts between market-code strings and the integer values of a private enum, in both
 * directions. fromString lower-cases its input and then needs an exact match. "AMKT" gives 1, but
 * "amkt " with a trailing space gives 0. Null, empty and unknown strings all fall back to MOBAGE
 * (0). toString is an instance method that returns "mbga" for any integer the enum lacks. Each
 * known name survives a round trip through int and back.
 */
using System;

public class MobageMarketCode
{
    public static int fromString(string value)
    {
        if (value == null || value.Length == 0)
        {
            return (int)MarketCode.MOBAGE;
        }
        
        string marketCode = value.ToLower();
        
        if (string.Compare ("amkt", marketCode) == 0)
        {
            return (int)MarketCode.GOOGLE_ANDROID_MARKET;
        }
        else if (string.Compare ("mbga", marketCode) == 0)
        {
            return (int)MarketCode.MOBAGE;
        }
        else if (string.Compare ("daum", marketCode) == 0)
        {
            return (int)MarketCode.DAUM;
        }
        else if (string.Compare ("daum_dena", marketCode) == 0)
        {
            return (int)MarketCode.DAUM_DENA;
        }
        else if (string.Compare ("tstore", marketCode) == 0)
        {
            return (int)MarketCode.SK_TSTORE;
        }
        else if (string.Compare ("samsung", marketCode) == 0)
        {
            return (int)MarketCode.SAMSUNG;
        }

        // Any string left unmatched, for example "apple", ends up as MOBAGE.
        return (int)MarketCode.MOBAGE;
    }

    public string toString(int value)
    {
        switch (value)
        {
            case (int)MarketCode.MOBAGE:
                return "mbga";
            case (int)MarketCode.GOOGLE_ANDROID_MARKET:
                return "amkt";
            case (int)MarketCode.DAUM:
                return "daum";
            case (int)MarketCode.DAUM_DENA:
                return "daum_dena";
            case (int)MarketCode.SK_TSTORE:
                return "tstore";
            case (int)MarketCode.SAMSUNG:
                return "samsung";
            default:
                return "mbga";
        }
    }

    /// <summary>
    /// The enum is private, so callers see only the raw integers. Both methods must be kept in line
    /// with these values.
    /// </summary>
    private enum MarketCode
    {
        MOBAGE = 0,
        GOOGLE_ANDROID_MARKET = 1,
        DAUM = 2,
        DAUM_DENA = 3,
        SK_TSTORE = 4,
        SAMSUNG = 5,
    }
}
