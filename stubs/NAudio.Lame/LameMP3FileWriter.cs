// Stand-in for NAudio.Lame (an mp3 encoder, not served here): it encodes nothing and writes the
// wave data as it comes, unencoded, in a WAV container, into the file named as the mp3.
using NAudio.Wave;

namespace NAudio.Lame
{
    public class LameMP3FileWriter : WaveFileWriter
    {
        public LameMP3FileWriter(string outFileName, WaveFormat format, int bitRate) : base(outFileName, format)
        {
        }
    }
}
