// Stand-in for the outside online speech service (not reachable here): it speaks nothing and gives
// a short silent sound file, so that a player waiting for the spoken text goes on.
using System.IO;

namespace OnlineServices
{
    public static class TextToSpeech
    {
        /// <summary>The path of a sound file of text read with the given voice, speed and tone; silence here.</summary>
        public static string GetBaiDuApi(string text, int person, int speed, int tone)
        {
            string path = Path.Combine(Path.GetTempPath(), "speech-stand-in.wav");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                int rate = 8000, bytes = rate * 2 / 2;
                writer.Write(0x46464952); writer.Write(36 + bytes); writer.Write(0x45564157);
                writer.Write(0x20746D66); writer.Write(16); writer.Write((short)1); writer.Write((short)1);
                writer.Write(rate); writer.Write(rate * 2); writer.Write((short)2); writer.Write((short)16);
                writer.Write(0x61746164); writer.Write(bytes);
                writer.Write(new byte[bytes]);
            }
            return path;
        }
    }
}
