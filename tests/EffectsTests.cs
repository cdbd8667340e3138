/*
 * Tests two effect components by building one-scene games from JSON and advancing time. One is a
 * timer that removes another object after a second; the other is a queue offset on a renderer,
 * alongside a deferred camera copy. Each test continues the same run with Then, so assertions see
 * the accumulated time.
 */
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
        // At 0.9 seconds the one-second delay has not yet elapsed, so the Lamp must still be
        // active.
        game.Play("wait 0.9");
        Assert.True(GameObject.Find("Lamp").activeSelf);
        // This brings the total to 1.1 seconds, past the delay, after which Find no longer returns
        // the Lamp.
        game.Then("wait 0.2");
        Assert.Null(GameObject.Find("Lamp"));
    }

    [Fact]
    public void ShaderQueueIsRaisedThenRestoredAndDeferredCameraCopiesIntoItsTarget()
    {
        var game = new Game(@"{ ""objects"": [
            { ""name"": ""Smoke"", ""components"": [ { ""type"": ""MeshRenderer"", ""sharedMaterial"": ""Mat"" }, { ""type"": ""ExplosionsShaderQueue"", ""AddQueue"": 2 } ] },
            { ""name"": ""Cam"", ""components"": [ { ""type"": ""Camera"", ""renderingPath"": ""DeferredLighting"", ""targetTexture"": ""RT"" }, { ""type"": ""CopyToScreenRT"" } ] } ] }");
        game.Play("frames 1");
        var smoke = GameObject.Find("Smoke");
        // 2002 is the base queue of 2000, which the material shows again once Smoke is disabled,
        // plus AddQueue 2.
        Assert.Equal(2002, smoke.GetComponent<Renderer>().sharedMaterial.renderQueue);
        // The resolved image into the active target, then the pass-through to dest.
        Assert.Equal(2, GameObject.Find("Cam").GetComponent<Camera>().targetTexture.blits);
        smoke.SetActive(false);
        Assert.Equal(2000, smoke.GetComponent<Renderer>().sharedMaterial.renderQueue);
    }
}
