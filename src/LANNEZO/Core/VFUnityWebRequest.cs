/*
 * Offers the same callback-based API and download transport as VFHttpWebRequest, but built on
 * UnityWebRequest from UnityEngine.Experimental.Networking. POST requests carry the form body in a
 * raw upload buffer and read text through a buffer download handler, GET uses UnityWebRequest.Get,
 * and downloads buffer the whole file. Unlike the WWW version, the timeout counts total time from
 * Send regardless of progress. The request is disposed explicitly on timeout and at completion.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine.Experimental.Networking;

    /// <summary>
    /// UnityWebRequestの処理
    /// </summary>
    public static class VFUnityWebRequest
    {

        // API接続用
        private const string POST = "POST";
        /// <summary>
        /// Set only when the caller passes no headers; otherwise only the caller's headers are
        /// applied, and this code adds no Content-length.
        /// </summary>
        private const string CONTENT_TYPE = "application/x-www-form-urlencoded";

        #region API通信

        /// <summary>
        /// API通信を行う
        /// </summary>
        public static void Connect(
            Action<bool> isSuccess,
            Action<string> result,
            bool isEncrypt,
            IVFEncryptType encryptType,
            string url,
            Dictionary<string, string> headers,
            string postParam = null)
        {
            Debug.Log("URL : " + url);
            try
            {
                // The coroutine runs on the scene controller, so this returns at once and the
                // result arrives only through the callbacks.
                VFSceneManager.SceneController.StartCoroutine(UnityWebConnect(isSuccess, result, isEncrypt, encryptType, url, headers, postParam));
            }
            catch (Exception e)
            {
                Debug.Log("Connect Err : " + e);
                isSuccess(false);
            }
        }

        private static IEnumerator UnityWebConnect(
            Action<bool> isSuccess,
            Action<string> callback,
            bool isEncrypt,
            IVFEncryptType encryptType,
            string url,
            Dictionary<string, string> header,
            string postParam)
        {
            byte[] bytes = null;

            UnityWebRequest request;
            if (postParam != null)
            {
                Debug.Log("Params : " + postParam);

                #region Request設定

                // POST is built by hand so the form body can be attached as raw bytes, with a
                // buffer to collect the response text.
                request = new UnityWebRequest(url, POST);
                // バッファを受け取る
                request.downloadHandler = new DownloadHandlerBuffer();

                string post = null;

                // The body format matches VFHttpWebRequest: JsonKey joined with the encrypted text
                // when isEncrypt is set, otherwise body= plus the escaped JSON.
                if (isEncrypt)
                {
                    if (encryptType != null)
                    {
                        postParam = encryptType.Encrypt(postParam);
                    }
                    post = VFStringUtil.ConcatEqual(VFSettingManager.Config.JsonKey, postParam);
                }
                else
                {
                    post = "body=" + Uri.EscapeDataString(postParam);
                }

                // ASCII encoding replaces non-ASCII characters with '?', so only ASCII encryptor
                // output is sent intact.
                bytes = Encoding.ASCII.GetBytes(post);
                // バッファを送る
                request.uploadHandler = new UploadHandlerRaw(bytes);

                if (header == null)
                {
                    request.SetRequestHeader("Content-type", CONTENT_TYPE);
                }
                else
                {
                    foreach (string key in header.Keys)
                    {
                        request.SetRequestHeader(key, header[key]);
                    }
                }
                #endregion
            }
            else
            {
                // On the GET path the caller's headers are not applied.
                request = UnityWebRequest.Get(url);
            }

            // The timeout counts total time from here, so a request still running after
            // ConnectTimeout seconds fails even while data is flowing; with a timeout of 10, a
            // 12-second transfer fails.
            float time = Time.time;
            request.Send();

            // 我慢通信寸止め機能
            while (!request.isDone)
            {
                // 我慢できる秒数
                if ((Time.time - time) < VFSettingManager.Config.ConnectTimeout)
                {
                    // Yields before checking again; the first check happens in the same frame as
                    // Send.
                    yield return null;
                    continue;
                }
                isSuccess(false);
                request.Dispose();
                yield break;
            }

            if (!request.isError)
            {
                try
                {
                    string result = request.downloadHandler.text;
                    // As in VFHttpWebRequest, the response is decrypted whenever encryptType is
                    // non-null, even if the body was sent plain.
                    if (encryptType != null)
                    {
                        result = encryptType.Decrypt(result);
                    }
                    // The result is delivered before isSuccess(true), so a poller on the success
                    // flag finds it already stored.
                    callback(result);
                    isSuccess(true);
                    Debug.Log("Result : " + result);
                }
                catch (Exception e)
                {
                    Debug.Log("Connect Err : " + e);
                    isSuccess(false);
                }
            }
            else
            {
                Debug.Log("Connect Err : " + request.error);
                isSuccess(false);
            }
            request.Dispose();
            yield break;
        }
        #endregion

        #region DL通信

        /// <summary>
        /// DL通信を行う
        /// </summary>
        public static void Download(string url, Action<bool> isSuccess, Action<int, int> progress, Action<byte[]> bytes)
        {
            try
            {
                Debug.Log("URL : " + url);
                VFSceneManager.SceneController.StartCoroutine(UnityWebDownload(url, isSuccess, progress, bytes));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                isSuccess(false);
            }
        }

        private static IEnumerator UnityWebDownload(string url, Action<bool> isSuccess, Action<int, int> progress, Action<byte[]> bytes)
        {
            // Created with the URL only, so UnityWebRequest uses its default GET method.
            UnityWebRequest request = new UnityWebRequest(url);
            request.downloadHandler = new DownloadHandlerBuffer();

            request.Send();

            // 通信が完了するまでループする
            int readhing = 0;

            // 我慢通信寸止め機能
            float time = Time.time;
            while (!request.isDone)
            {
                // 我慢できる秒数
                if ((Time.time - time) < VFSettingManager.Config.ConnectTimeout)
                {
                    // Progress is reported on every frame as a whole percentage; for example,
                    // 0.999 reports 99, and 100 is sent only on success.
                    readhing = (int)(request.downloadProgress * 100);
                    progress(readhing, 100);
                    yield return null;
                    continue;
                }
                isSuccess(false);
                request.Dispose();
                yield break;
            }

            // 正常な場合
            if (!request.isError)
            {
                progress(100, 100);
                // The whole body is delivered at once from the buffer handler, before success is
                // signalled.
                bytes(request.downloadHandler.data);
                isSuccess(true);
            }
            else
            {
                Debug.Log("Download Connect Err : " + request.error);
                isSuccess(false);
            }
            request.Dispose();
            yield break;
        }
        #endregion

        #region 共通処理

        // ステータスコードを返却します
        private static string getStatusCode(Dictionary<string, string> responseHeaders)
        {
            string statusCode = null;

            // Walks every response header, logging all of them in a single entry and keeping the
            // value whose key is exactly "STATUS". Returns null for an empty dictionary or when
            // that key is absent.
            if (responseHeaders.Count > 0)
            {
                string log = "Response Headers : ";
                foreach (KeyValuePair<string, string> kvp in responseHeaders)
                {
                    log += kvp.Key + "=" + kvp.Value + "\n";

                    if (kvp.Key == "STATUS")
                    {
                        // ステータスコードを返却
                        statusCode = kvp.Value;
                    }
                }
                Debug.Log(log);
            }

            return statusCode;
        }

        #endregion
    }
}
