using System;
using System.Net.Http;
using System.Net.Http.Headers;
using LitJson;
using UnityEngine;
using Galletor.Hunter.Framework.Dialog;

namespace Galletor.Hunter.Framework.Net
{
    public class HttpResult
    {
        public JsonParse data;
    }

    public static class HTTP
    {
        private static readonly HttpClient _client = new HttpClient();
        private static readonly string _server = Resources.Load<TextAsset>("Config/server").text.Trim();

        /// <summary>
        /// Posts the form to the server address (Resources/Config/server) followed by the act. An
        /// answer with code 0 goes to the callback; otherwise its message is shown and the callback
        /// does not run. The waiting and retry flags have no use in this build.
        /// </summary>
        public static void JsonAct(string act, WWWForm form, Action<HttpResult> callback, bool showWaiting = true, bool retry = false)
        {
            ByteArrayContent content = new ByteArrayContent(form.data);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            string answer = _client.PostAsync(_server + act, content).Result.Content.ReadAsStringAsync().Result;
            JsonData json = JsonMapper.ToObject(answer);
            if ((int)json["code"] != 0)
            {
                DialogSystem.Instance.ShowConfirmDialog((string)json["msg"]);
                return;
            }
            callback(new HttpResult { data = new JsonParse(json["data"]) });
        }
    }
}
