/*
 * A static transport for API calls and file downloads, built on Unity's WWW inside coroutines
 * started on VFSceneManager.SceneController. Callers pass callbacks rather than waiting for a
 * return value. The coroutines finish by calling isSuccess with true or false, and on success the
 * result string or byte array is delivered just before it. POST bodies are formed from the JSON
 * parameters, optionally encrypted. Both coroutines fail when reported progress stays unchanged
 * for longer than the configured ConnectTimeout.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// HTTPの通信処理
    /// </summary>
    public static class VFHttpWebRequest
    {
        private const string POST = "POST";
        /// <summary>
        /// Used as the Content-type only when the caller passes no headers; caller headers replace
        /// it entirely.
        /// </summary>
        private const string CONTENT_TYPE = "application/x-www-form-urlencoded";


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
                // The request runs as a coroutine on the scene controller, so this method returns
                // at once and completion is signalled only through the callbacks.
                VFSceneManager.SceneController.StartCoroutine(WWWConnect(isSuccess, result, isEncrypt, encryptType, url, headers, postParam));
            }
            catch (Exception e)
            {
                Debug.Log("Connect Err : " + e);
                // If starting the coroutine throws, failure is reported here so a caller polling
                // the success flag is released.
                isSuccess(false);
            }
        }

        private static IEnumerator WWWConnect(
            Action<bool> isSuccess,
            Action<string> callback,
            bool isEncrypt,
            IVFEncryptType encryptType,
            string url,
            Dictionary<string, string> header,
            string postParam)
        {
            byte[] bytes = null;
            string post = null;
            Dictionary<string, string> headers;
            if (postParam != null)
            {
                Debug.Log("Params : " + postParam);
                // Encrypted bodies are sent as JsonKey joined with the encrypted text by
                // VFStringUtil.ConcatEqual, with no escaping at this point. With isEncrypt set but
                // no encryptType, the raw JSON is sent under JsonKey. Plain bodies are body= plus
                // the escaped JSON; for example, {"a":1} becomes body=%7B%22a%22%3A1%7D.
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
                // ASCII encoding turns every non-ASCII character into '?'. The escaped plain form
                // is pure ASCII, while an encrypted form survives intact only if the encryptor
                // outputs ASCII.
                bytes = Encoding.ASCII.GetBytes(post);
                // Content-length is computed from these same bytes.
                headers = new Dictionary<string, string>(getHeader(header, bytes));
            }
            else
            {
                headers = null;
            }

            // The timeout measures stalls, not total time: time is reset whenever progress
            // changes, so a slow but moving transfer never times out.
            float time = Time.time;
            float mProgress = 0;
            float download_progress = 0;

            // 我慢通信寸止め機能
            using (WWW www = new WWW(url, bytes, headers))
            {
                while (!www.isDone)
                {
                    yield return null;
                    mProgress = www.progress;
                    // When progress is unchanged, the request fails once the stall exceeds
                    // ConnectTimeout seconds. For example, with a timeout of 10 and progress stuck
                    // since t=3.0, it fails on the first frame after t=13.0.
                    if (mProgress == download_progress)
                    {
                        // 我慢できる秒数
                        if (VFSettingManager.Config.ConnectTimeout < (Time.time - time))
                        {
                            // Leaving with yield break disposes the WWW through the using block.
                            isSuccess(false);
                            yield break;
                        }
                        continue;
                    }
                    // 最終ダウンロード量が更新した場合
                    download_progress = mProgress;
                    time = Time.time;
                }

                if (www.error == null)
                {
                    try
                    {
                        string result = www.text;
                        // Decryption depends only on encryptType, not on isEncrypt, so a response
                        // is decrypted whenever a type is given, even if the request body was sent
                        // plain.
                        if (encryptType != null)
                        {
                            result = encryptType.Decrypt(www.text);
                        }
                        // The result is delivered before isSuccess(true), so a caller waiting on
                        // the success flag finds it already stored. An exception thrown by the
                        // callback turns into isSuccess(false).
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
                    Debug.Log("Connect Err : " + www.error);
                    isSuccess(false);
                }
            }

            yield break;
        }

        /// <summary>
        /// Caller headers are copied as given, without adding Content-type. Dictionary.Add throws
        /// if the caller already supplied a key spelled exactly Content-length.
        /// </summary>
        private static Dictionary<string, string> getHeader(Dictionary<string, string> header, byte[] bytes = null)
        {
            Dictionary<string, string> headers;

            if (header == null)
            {
                headers = new Dictionary<string, string>();
                headers.Add("Content-type", CONTENT_TYPE);
            }
            else
            {
                headers = new Dictionary<string, string>(header);
            }

            if (bytes != null)
            {
                headers.Add("Content-length", bytes.Length.ToString());
            }

            return headers;
        }

        /// <summary>
        /// DL通信を行う
        /// </summary>
        public static void Download(string url, Action<bool> isSuccess, Action<int, int> progress, Action<byte[]> bytes)
        {
            try
            {
                Debug.Log("URL : " + url);
                VFSceneManager.SceneController.StartCoroutine(WWWDownload(url, isSuccess, progress, bytes));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                isSuccess(false);
            }
        }

        private static IEnumerator WWWDownload(string url, Action<bool> isSuccess, Action<int, int> progress, Action<byte[]> bytes)
        {
            // Unlike WWWConnect, this coroutine reports progress as a whole percentage on each
            // frame where progress did not move. For example, 0.456 gives progress(45, 100), and
            // frames where progress moved report nothing.
            float time = Time.time;
            float mProgress = 0;
            float download_progress = 0;

            // 我慢通信寸止め機能
            using (WWW www = new WWW(url))
            {
                // 通信が完了するまでループする
                int readhing = 0;
                while (!www.isDone)
                {
                    // 待機
                    yield return null;
                    mProgress = www.progress;
                    if (mProgress == download_progress)
                    {
                        // 我慢できる秒数
                        if ((Time.time - time) < VFSettingManager.Config.ConnectTimeout)
                        {
                            readhing = (int)(www.progress * 100);
                            progress(readhing, 100);
                            continue;
                        }
                        isSuccess(false);
                        yield break;
                    }
                    // 最終ダウンロード量が更新した場合
                    download_progress = mProgress;
                    time = Time.time;
                }

                // 正常な場合
                if (string.IsNullOrEmpty(www.error))
                {
                    // Progress is forced to 100 of 100 and the bytes are delivered before success
                    // is signalled.
                    progress(100, 100);
                    bytes(www.bytes);
                    isSuccess(true);
                }
                else
                {
                    Debug.Log("Connect Err : " + www.error);
                    isSuccess(false);
                }
            }
            yield break;
        }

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
    }
}
