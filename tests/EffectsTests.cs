using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void J23_DisableAfterOneSecondHidesItsObject()
    {
        var game = new Game(@"{ ""objects"": [
            { ""name"": ""Timer"", ""components"": [ { ""type"": ""disable1sec"", ""obj"": ""Lamp"" } ] },
            { ""name"": ""Lamp"", ""components"": [ { ""type"": ""Light"" } ] } ] }");
        game.Play("wait 0.9");
        Assert.True(GameObject.Find("Lamp").activeSelf);
        game.Then("wait 0.2");
        Assert.Null(GameObject.Find("Lamp"));
    }
}
