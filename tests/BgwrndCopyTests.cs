/*
 * Runs BgwrndCopy against temporary files: each test writes seeded random bytes to the source,
 * calls Start with a target and a divider, then polls the completed flag before checking the
 * target, reporter and failed. The copy runs in the background, so checks must wait for WaitFor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using File_Marker.Classes;
using Xunit;

namespace FileMarker.Tests
{
    // BgwrndCopy calls WinForms' DoEvents, which under Mono needs an X display (xvfb-run).
    public class BgwrndCopyTests : IDisposable
    {
        readonly string source, target;

        public BgwrndCopyTests()
        {
            source = Path.GetTempFileName();
            target = source + ".copy";
        }

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, which covers tests whose target is
            // never created.
            File.Delete(source);
            File.Delete(target);
        }

        byte[] MakeSource(int length)
        {
            var bytes = new byte[length];
            // Seeding with the length makes the content repeatable for each size.
            new Random(length).NextBytes(bytes);
            File.WriteAllBytes(source, bytes);
            return bytes;
        }

        static void WaitFor(BgwrndCopy copy)
        {
            var clock = Stopwatch.StartNew();
            while (!copy.completed && clock.Elapsed < TimeSpan.FromSeconds(60)) Thread.Sleep(10);
            // Asserting after the 60-second limit turns a copy that never finishes into a failure
            // instead of a hang.
            Assert.True(copy.completed);
        }

        [Theory]
        [InlineData(3501, 4)]   // last chunk shorter than the others
        [InlineData(3, 10)]     // shorter than the divider: chunks of one byte
        public void CopiesTheWholeFileByteForByte(int length, long divider)
        {
            byte[] bytes = MakeSource(length);
            var copy = new BgwrndCopy();
            copy.Start(source, target, divider);
            WaitFor(copy);

            Assert.Equal(bytes, File.ReadAllBytes(target));
            // reporter must end at the full byte count, for example 3501 in the first case.
            Assert.Equal(length, copy.reporter);
            Assert.False(copy.failed);
        }

        [Fact]
        public void ATargetThatCannotBeCreatedEndsAsFailed()
        {
            MakeSource(100);
            var copy = new BgwrndCopy();
            // target is never created as a directory, so this path's parent folders do not exist.
            copy.Start(source, Path.Combine(target, "missing", "file"), 4);
            WaitFor(copy);

            Assert.True(copy.failed);
        }

        [Fact]
        public void ReplacesAnExistingTarget()
        {
            byte[] bytes = MakeSource(100);
            // A larger existing target shows the copy truncates rather than overwriting only its
            // start.
            File.WriteAllBytes(target, new byte[5000]);
            var copy = new BgwrndCopy();
            copy.Start(source, target, 4);
            WaitFor(copy);

            Assert.Equal(bytes, File.ReadAllBytes(target));
        }

        [Fact]
        public void CancelStopsWithAShorterTarget()
        {
            MakeSource(1000000);
            var copy = new BgwrndCopy();
            copy.Start(source, target, 100000);
            // Cancelling right after Start, with a million bytes to go, requests the stop before
            // the copy can finish.
            copy.bw.CancelAsync();
            WaitFor(copy);

            // FileInfo.Length throws for a missing file, so this also requires that the target was
            // created.
            Assert.True(new FileInfo(target).Length < 1000000);
        }
    }
}
