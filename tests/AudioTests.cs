/*
 * xUnit tests drive the audio assets, the player and validation through the stub engine. Assets
 * are built by writing their private serialized fields through Set, since they have no
 * constructors taking values. Time-dependent behaviour is tested by assigning the stub's settable
 * Time.time before reading a clip. Logged errors are caught by redirecting the console's error
 * writer, which the stub's Debug.LogError writes to.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FuzzyEngine.Audio;
using FuzzyEngine.Validation;
using UnityEngine;
using Xunit;

namespace FuzzyEngine.Tests
{
    // One class, so that the tests setting Time.time never run in parallel.
    public class AudioTests
    {
        // Sets a private serialized field, as the engine's loader does.
        private static T Set<T>(T lObject, string lField, object lValue)
        {
            // GetField without a walk finds no private field declared only in a base class, and
            // the null FieldInfo then throws.
            lObject.GetType().GetField(lField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lObject, lValue);
            // Returning the object lets calls nest, as in Basic.
            return lObject;
        }

        private static AudioClipBasic Basic(float lVolume, float lPitch)
        {
            return Set(Set(Set(new AudioClipBasic(), "m_Clip", new AudioClip { name = "hit" }), "m_Volume", lVolume), "m_Pitch", lPitch);
        }

        private static AudioClipRandom RandomAsset(params AudioClipBase[] lClips)
        {
            return Set(new AudioClipRandom(), "m_Clips", lClips);
        }

        private static AudioPlayer Player(AudioSource lSource, AudioClipBase lAsset)
        {
            return Set(Set(new AudioPlayer(), "m_AudioSource", lSource), "m_AudioClip", lAsset);
        }

        [Fact]
        public void BasicHandsOutItsValuesAndShowsEdits()
        {
            AudioClipBasic lBasic = Basic(0.5f, 1.2f);
            Assert.Equal("hit", lBasic.clip.audioClip.name);
            Assert.Equal(1.2f, lBasic.clip.pitch);
            Set(lBasic, "m_Volume", 0.25f);
            Assert.Equal(0.25f, lBasic.clip.volume);
        }

        [Fact]
        public void PitchShiftClimbsStopsAtTheRangeAndResets()
        {
            AudioClipPitchShift lShift = Set(new AudioClipPitchShift(), "m_PitchShift", 0.6f);
            // Each call first sets the clock, so the pitch is read at that time.
            Func<float, float> lPitchAt = lTime =>
            {
                Time.time = lTime;
                // Rounding to three decimals lets float results such as 1.6 compare exactly.
                return MathF.Round(lShift.clip.pitch, 3);
            };
            // With a shift of 0.6, pitch is expected to be 1 at 0 s, 1.6 at 0.5 s, 2 at 1 s and
            // back to 1 at 3 s.
            Assert.Equal(new[] { 1, 1.6f, 2, 1 }, new[] { 0, 0.5f, 1, 3 }.Select(lPitchAt));
            Set(lShift, "m_PitchShift", -1.5f);
            // A negative shift of -1.5 is expected to bring pitch to 0 half a second later.
            Assert.Equal(0, lPitchAt(3.5f));
        }

        [Fact]
        public void RandomReadsItsEntriesWhichKeepTheirState()
        {
            AudioClipPitchShift lShift = Set(new AudioClipPitchShift(), "m_Clip", new AudioClip { name = "shift" });
            AudioClipRandom lRandom = RandomAsset(Basic(1, 1), lShift);
            // A hundred reads are expected to reach both entries, and Distinct with Order makes
            // the check ignore draw order and counts.
            Clip[] lClips = Enumerable.Range(0, 100).Select(lIndex => lRandom.clip).ToArray();
            Assert.Equal(new[] { "hit", "shift" }, lClips.Select(lClip => lClip.audioClip.name).Distinct().Order());
            // Only the pitch-shift entry climbs above 1.
            Assert.Contains(lClips, lClip => lClip.pitch > 1);

            // A null entry is expected to give a clip with no audio clip rather than throw.
            Assert.Null(RandomAsset((AudioClipBase)null).clip.audioClip);
        }

        [Fact]
        public void PlayCombinesThePlayersValuesWithTheClipsAndTheOtherCallsReachTheSource()
        {
            AudioSource lSource = new AudioSource();
            AudioPlayer lPlayer = Player(lSource, Basic(0.8f, 2));
            lPlayer.volume = 0.5f;
            lPlayer.pitch = 3;
            lPlayer.Play();
            Assert.Equal("hit", lSource.clip.name);
            // 0.4 is the clip's 0.8 times the player's 0.5, compared to three decimals.
            Assert.Equal(0.4f, lSource.volume, 3);
            Assert.Equal(3f, lSource.pitch);
            Assert.True(lSource.isPlaying);

            lPlayer.volume = 1;
            lPlayer.pitch = 0.5f;
            // Changing the player's values after Play is expected to reach the source without
            // another Play.
            Assert.Equal(0.8f, lSource.volume);
            Assert.Equal(1.5f, lSource.pitch);

            lPlayer.Pause();
            Assert.False(lSource.isPlaying);
            lPlayer.UnPause();
            Assert.True(lSource.isPlaying);
            lPlayer.Stop();
            Assert.False(lSource.isPlaying);

            // Zeroing the source's pitch shows that PlayDelayed sets it again.
            lSource.pitch = 0;
            lPlayer.PlayDelayed(1);
            Assert.Equal(1.5f, lSource.pitch);
            Assert.True(lSource.isPlaying);
        }

        [Fact]
        public void PlayWithoutAnAudioClipDoesNotPlay()
        {
            StringWriter lLog = new StringWriter();
            // The stub's Debug.LogError writes to Console.Error, so the message lands in lLog.
            Console.SetError(lLog);
            AudioSource lSource = new AudioSource();
            Player(lSource, null).Play();
            Assert.Contains("no audio clip is set", lLog.ToString());
            // A random asset with no entries is expected to leave the source stopped as well.
            Player(lSource, RandomAsset()).Play();
            Assert.False(lSource.isPlaying);
        }

        [Fact]
        public void AwakePlaysOnlyWhenPlayOnAwakeIsSet()
        {
            AudioSource lSource = new AudioSource();
            AudioPlayer lPlayer = Player(lSource, Basic(1, 1));
            // Awake is a non-public instance method, so it is called through reflection as the
            // engine would.
            MethodInfo lAwake = typeof(AudioPlayer).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic);
            lAwake.Invoke(lPlayer, null);
            Assert.False(lSource.isPlaying);
            Set(lPlayer, "m_PlayOnAwake", true);
            lAwake.Invoke(lPlayer, null);
            Assert.True(lSource.isPlaying);
        }

        private static string Messages(object lObject)
        {
            ValidationResultBuilder lResultBuilder = new ValidationResultBuilder();
            lResultBuilder.Validate(lObject);
            return string.Join("\n", lResultBuilder.messages);
        }

        [Fact]
        public void AValidTreeGivesNoMessagesAndEachBrokenRuleOneNamingItsField()
        {
            AudioClipPitchShift lShift = Set(new AudioClipPitchShift(), "m_Clip", new AudioClip());
            // A pitch-shift entry whose clip has no name still passes, since only a null reference
            // counts as missing.
            Assert.Equal("", Messages(RandomAsset(Basic(1, 1), lShift)));

            // Without a name, messages start with the class name; volume 2 breaks the upper bound
            // of 1.
            Assert.Equal("AudioClipBasic.m_Clip is null\nAudioClipBasic.m_Volume is above 1", Messages(Set(new AudioClipBasic(), "m_Volume", 2f)));

            Set(Set(lShift, "m_Timeout", 0f), "m_Volume", -1f);
            // A timeout of 0 fails a strictly-above rule, while volume -1 fails a lower bound of
            // 0.
            Assert.Equal("AudioClipPitchShift.m_Volume is below 0\nAudioClipPitchShift.m_Timeout is not above 0", Messages(lShift));

            Assert.Equal("AudioClipRandom.m_Clips has fewer than 1 elements", Messages(RandomAsset()));
            // The null entry is reported once through the element check, and the recursion skips
            // it.
            Assert.Equal("AudioClipRandom.m_Clips holds a null element", Messages(RandomAsset(Basic(1, 1), null)));

            AudioClipBasic lLoud = Basic(2, 1);
            lLoud.name = "loud";
            // The nested object's messages use its own name, not the outer asset's.
            Assert.Equal("loud.m_Volume is above 1", Messages(RandomAsset(lLoud)));
        }
    }
}
