// Stand-in for System.Speech.Synthesis.SpeechSynthesizer, whose served package works on Windows
// only. It speaks through Debian's espeak-ng, with Volume (0-100) as its amplitude and Rate
// (-10..10) around espeak-ng's default speed of 175 words a minute.
using System.Diagnostics;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer : IDisposable
    {
        public int Volume { get; set; } = 100;

        public int Rate { get; set; }

        /// <summary>Returns when the speech has ended.</summary>
        public void Speak(string textToSpeak)
        {
            ProcessStartInfo start = new ProcessStartInfo("espeak-ng");
            start.ArgumentList.Add("-a");
            start.ArgumentList.Add(Volume.ToString());
            start.ArgumentList.Add("-s");
            start.ArgumentList.Add((175 + Rate * 15).ToString());
            start.ArgumentList.Add(textToSpeak);
            start.RedirectStandardError = true;
            using (Process espeak = Process.Start(start))
            {
                espeak.StandardError.ReadToEnd();
                espeak.WaitForExit();
            }
        }

        /// <summary>Holds nothing between calls: each Speak's espeak-ng process ends with it.</summary>
        public void Dispose()
        {
        }
    }
}
