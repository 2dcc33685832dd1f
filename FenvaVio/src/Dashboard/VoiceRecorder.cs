/*
 * Records the microphone into an mp3 file through NAudio: Start opens the file and starts the
 * device, Stop stops it; the file is closed once the device has stopped.
 */
using NAudio.Wave;
using NAudio.Lame;

namespace Dashboard
{
    public sealed class VoiceRecorder
    {
        private WaveInEvent waveIn;

        public void Start(string mp3Path)
        {
            WaveInEvent device = new WaveInEvent();
            LameMP3FileWriter writer = new LameMP3FileWriter(mp3Path, device.WaveFormat, 128);
            device.DataAvailable += (sender, e) => writer.Write(e.Buffer, 0, e.BytesRecorded);
            device.RecordingStopped += (sender, e) =>
            {
                writer.Dispose();
                device.Dispose();
            };
            waveIn = device;
            device.StartRecording();
        }

        public void Stop()
        {
            waveIn.StopRecording();
        }
    }
}
