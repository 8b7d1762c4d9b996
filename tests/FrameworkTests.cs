/*
 * Checks two framework pieces through the shared test host. An error reply to a JSON request
 * raises a confirm dialog with the server's message and skips the callback. JSON nodes convert to
 * bools, strings, ints and typed objects.
 */
using Galletor.Hunter.Framework.Net;
using LitJson;
using UnityEngine;
using Xunit;

public class FrameworkTests : ViewTest
{
    [Fact]
    public void AnErrorAnswerShowsItsMessageAndSkipsTheCallback()
    {
        bool called = false;
        HTTP.JsonAct("?act=Shop.unknown", new WWWForm(), ret => called = true);
        Assert.False(called);
        Assert.Equal("unknown act: Shop.unknown", Confirm());
    }

    [Fact]
    public void JsonNodesReadAsBoolsValuesAndObjects()
    {
        JsonParse json = JsonParse.decode("{\"no\":false,\"nothing\":null,\"empty\":\"\",\"zero\":0,\"text\":\"a\",\"change\":{\"items\":[{\"itemId\":7,\"num\":2}]}}");
        // The only values that read as false are false, null, a missing key and an empty string.
        // The number 0 reads as true.
        Assert.Equal(new[] { false, false, false, false, true, true }, new[] { (bool)json["no"], (bool)json["nothing"], (bool)json["absent"], (bool)json["empty"], (bool)json["zero"], (bool)json["text"] });
        Assert.Null(json["nothing"]);
        Assert.Equal("0", json["zero"].ToString());
        Assert.Equal(0, json["zero"].GetType<int>());
        // A nested object converts to a typed value object, down to the fields of its list items.
        Assert.Equal(2, json["change"].GetType<Galletor.Hunter.Model.Package.PackageChangeVO>().items[0].num);
    }
}
