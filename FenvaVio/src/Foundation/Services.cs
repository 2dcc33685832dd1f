/*
 * Small services the screens reach through AppHost: the link opener, the word-change event, the
 * speech of the system voice and the typing of text into the window in front.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Speech.Synthesis;
using FenvaVio.Plug;

/// <summary>Opens a web address in the user's browser.</summary>
public sealed class LinkHandler
{
    public void Open(string url, CallBack done)
    {
        Process.Start(url);
        if (done != null)
        {
            done();
        }
    }
}

/// <summary>Tells whoever listens that the user's words have changed.</summary>
public sealed class EventHub
{
    public event CallBack WordChanged;

    public void WordChange()
    {
        if (WordChanged != null)
        {
            WordChanged();
        }
    }
}

/// <summary>Reads text aloud with the system voice.</summary>
public sealed class Pronouncer
{
    private static readonly Pronouncer instance = new Pronouncer();

    private readonly SpeechSynthesizer synthesizer = new SpeechSynthesizer();

    public static Pronouncer GetInstance() { return instance; }

    /// <summary>Whether the system has a voice to read with.</summary>
    public bool IsAvailable()
    {
        return synthesizer.GetInstalledVoices().Any(voice => voice.Enabled);
    }

    public void Speak(string text)
    {
        synthesizer.SpeakAsyncCancelAll();
        synthesizer.SpeakAsync(text);
    }

    /// <summary>Reads text with the named voice, which stays selected.</summary>
    public void Speak(string text, string voice)
    {
        SelectVoice(voice);
        Speak(text);
    }

    /// <summary>The names of the system's enabled voices.</summary>
    public List<string> GetVoices()
    {
        return synthesizer.GetInstalledVoices().Where(voice => voice.Enabled).Select(voice => voice.VoiceInfo.Name).ToList();
    }

    public void SelectVoice(string voice)
    {
        synthesizer.SelectVoice(voice);
    }

    /// <summary>The reading speed, from -10 (slowest) to 10 (fastest).</summary>
    public void SetRate(int rate)
    {
        synthesizer.Rate = rate;
    }

    /// <summary>Stops what is being read.</summary>
    public void CloseSpeechSynthesizer()
    {
        synthesizer.SpeakAsyncCancelAll();
    }
}

/// <summary>Types text into the window in front, as keystrokes ("{ENTER}" for the Enter key).</summary>
public sealed class InputHelper
{
    public void SendText(string keys)
    {
        System.Windows.Forms.SendKeys.SendWait(keys);
    }
}
