/*
 * The web API: every call is one HTTP POST of {"<name>": payload}, passed through the payload
 * codec, to the server's one endpoint. The reply is a string on failure and a JObject on success.
 * Post is the protocol of PageBase.SendRequest, kept in this plain class so that the services
 * beneath the screens reach it without a page; ze runs it on a background thread and hands the
 * answer to the owner's UI thread.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;

public static class ApiClient
{
    /// <summary>
    /// Returns either a string or a JObject, so callers must check the type. An empty response,
    /// or any exception while parsing or reading fields, yields a localized string. Either of
    /// the two recognized status values yields the decoded text as a string, and any other
    /// status yields that decoded text parsed as a JSON object.
    /// </summary>
    public static object Post(string name, object value)
    {
        object obj;
        string text = ConfigurationManager.AppSettings[Localizer.ut(-712777698)] + Localizer.ut(-712777709);
        SingleEntryDictionary<string, object> entry = new SingleEntryDictionary<string, object>(name, value);
        // The single name/value entry is serialized without indentation and then passed
        // through PayloadCodec.Encode before it is sent with the URL.
        string text2 = JObject.FromObject(entry).ToString(Newtonsoft.Json.Formatting.None, new JsonConverter[0]);
        text2 = PayloadCodec.Encode(text2);
        string text3 = HttpHelper.Post(text, text2);
        bool flag = text3 == string.Empty;
        if (flag)
        {
            obj = Localizer.ut(-712777671);
        }
        else
        {
            try
            {
                JObject jobject = JObject.Parse(text3);
                bool flag2 = jobject[Localizer.ut(-712777634)].ToString() == Localizer.ut(-712777647);
                if (flag2)
                {
                    string text4 = jobject[Localizer.ut(-712777653)].ToString();
                    obj = PayloadCodec.Decode(text4);
                }
                else
                {
                    bool flag3 = jobject[Localizer.ut(-712777634)].ToString() == Localizer.ut(-712777602);
                    if (flag3)
                    {
                        string text5 = jobject[Localizer.ut(-712777653)].ToString();
                        obj = PayloadCodec.Decode(text5);
                    }
                    else
                    {
                        string text6 = jobject[Localizer.ut(-712777653)].ToString();
                        text6 = PayloadCodec.Decode(text6);
                        JObject jobject2 = JObject.Parse(text6);
                        obj = jobject2;
                    }
                }
            }
            catch
            {
                obj = Localizer.ut(-712777616);
            }
        }
        return obj;
    }

    /// <summary>Post on a background thread; ok gets a JObject answer, fail a string, on owner's UI thread.</summary>
    public static void ze(DependencyObject owner, string name, object payload, CallBackJson ok, CallBackStr fail)
    {
        UiDispatcher.Async(() => Deliver(owner, Post(name, payload), ok, fail));
    }

    /// <summary>Hands a Post answer to ok (a JObject) or fail (a string) on owner's UI thread.</summary>
    public static void Deliver(DependencyObject owner, object result, CallBackJson ok, CallBackStr fail)
    {
        owner.Dispatcher.BeginInvoke(new Action(() =>
        {
            if (result is JObject)
            {
                ok?.Invoke((JObject)result);
            }
            else
            {
                fail?.Invoke(result as string);
            }
        }));
    }

    public static void Post(DependencyObject owner, string name, object payload, CallBackJson ok, CallBackStr fail) { ze(owner, name, payload, ok, fail); }

    public static object ze(string name, object payload) { return Post(name, payload); }
}

/// <summary>A dictionary holding one entry: the request body {"name": value}.</summary>
public sealed class SingleEntryDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    public SingleEntryDictionary(TKey key, TValue value)
    {
        Add(key, value);
    }
}

public static class AppVersionProvider
{
    /// <summary>The program's version, from its assembly.</summary>
    public static string GetVersion()
    {
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}

public static class HttpHelper
{
    /// <summary>POSTs body to url and returns the answer's text; empty when the server can't be reached.</summary>
    public static string Post(string url, string body)
    {
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}

/// <summary>
/// The payload codec both sides of the web API share: DES with the program's default key, as hex
/// (CryptoHelper).
/// </summary>
public static class PayloadCodec
{
    public static string Encode(string text) { return CryptoHelper.Encrypt(text); }

    public static string Decode(string text) { return CryptoHelper.DecryptIfNotEmpty(text); }
}
