/*
 * Checks the message encryption round trip, JSON number types, and gang name validation. These are
 * pure ServerConstants calls that need no engine.
 */
using System.Collections.Generic;
using Xunit;

public class ServerConstantsTests
{
    [Fact]
    public void MessagesRoundTripThroughTheEncryptionAndJson()
    {
        string json = "{\"Level\":3,\"IMEI\":\"testimei\"}";
        Assert.NotEqual(json, ServerConstants.GetEncryptedText(json));
        Assert.Equal(json, ServerConstants.GetDecryptedText(ServerConstants.GetEncryptedText(json)));
        string sent = ServerConstants.GetDecryptedText(ServerConstants.GetJSONFromObject(new { Level = 3 }));
        // The JSON parser returns whole numbers as long, so 3 must be compared as 3L.
        Assert.Equal(3L, ServerConstants.GetValueFromJSON<Dictionary<string, object>>(sent)["Level"]);
    }

    [Theory]
    [InlineData("Sea_Wolves-1", true)]
    [InlineData("", false)]
    [InlineData("two words", false)]
    [InlineData("abcdefghijklmnopqrstu", false)]
    public void GangNamesAreOneToTwentyLettersDigitsDashesOrUnderscores(string name, bool valid)
    {
        Assert.Equal(valid, ServerConstants.ValidateGangName(name));
    }
}
