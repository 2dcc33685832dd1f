/*
 * The program's sound player: plays a pronunciation or sentence sound from a file or a web address
 * through NAudio and calls back, on a background thread, when the sound has ended. Starting a
 * sound stops the one playing.
 */
using System;
using NAudio.Wave;
using FenvaVio.Plug;

public sealed class SoundPlayer
{
    private WaveOutEvent output;

    private MediaFoundationReader reader;

    /// <summary>Plays path (a file or an http address); done, when given, runs once it has ended.</summary>
    public void Play(string path, CallBack done)
    {
        Stop();
        reader = new MediaFoundationReader(path);
        output = new WaveOutEvent();
        output.Init(reader);
        output.PlaybackStopped += (sender, e) =>
        {
            // A sound stopped by Stop (or by the next Play) has not ended: its callback does not run.
            // The callback runs on a background thread, as the program's callers expect.
            if (done != null && sender == output)
            {
                UiDispatcher.Async(new System.Threading.ThreadStart(done));
            }
        };
        output.Play();
    }

    /// <summary>Stops the sound playing, if any, without running its done callback.</summary>
    public void Stop()
    {
        if (output != null)
        {
            WaveOutEvent stopped = output;
            output = null;
            stopped.Dispose();
            reader.Dispose();
        }
    }
}
