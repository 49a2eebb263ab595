using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using FuzzyEngine.Audio;
using UnityEngine;
using Xunit;

namespace FuzzyEngine.Tests
{
    /// <summary>
    /// One class, so the tests that set the shared Time.time run one after another.
    /// </summary>
    public class AudioTests
    {
        /// <summary>
        /// Sets a private serialized field, as the engine's loader does.
        /// </summary>
        public static T Set<T>(T lObject, string lField, object lValue)
        {
            lObject.GetType().GetField(lField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lObject, lValue);
            return lObject;
        }

        public static AudioClipBasic Basic(float lVolume, float lPitch)
        {
            return Set(Set(Set(new AudioClipBasic(), "m_Clip", new AudioClip { name = "hit" }), "m_Volume", lVolume), "m_Pitch", lPitch);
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
            Time.time = 0;
            Assert.Equal(1f, lShift.clip.pitch);
            Time.time = 0.5f;
            Assert.Equal(1.6f, lShift.clip.pitch, 3);
            Time.time = 1;
            Assert.Equal(2f, lShift.clip.pitch);
            Time.time = 3;
            Assert.Equal(1f, lShift.clip.pitch);
            Set(lShift, "m_PitchShift", -0.6f);
            Time.time = 3.5f;
            Assert.Equal(0.4f, lShift.clip.pitch, 3);
            Time.time = 4;
            Assert.Equal(0f, lShift.clip.pitch);
        }

        [Fact]
        public void RandomReadsItsEntriesWhichKeepTheirState()
        {
            AudioClipPitchShift lShift = Set(new AudioClipPitchShift(), "m_Clip", new AudioClip { name = "shift" });
            AudioClipRandom lRandom = Set(new AudioClipRandom(), "m_Clips", new AudioClipBase[] { Basic(1, 1), lShift });
            HashSet<string> lNames = new HashSet<string>();
            float lTopPitch = 0;
            for (int i = 0; i < 100; i++)
            {
                Clip lClip = lRandom.clip;
                lNames.Add(lClip.audioClip.name);
                lTopPitch = Math.Max(lTopPitch, lClip.pitch);
            }
            Assert.Equal(new HashSet<string> { "hit", "shift" }, lNames);
            // Only the pitch-shift entry, climbing over its quick reads, goes above 1.
            Assert.True(lTopPitch > 1);

            Assert.Null(Set(new AudioClipRandom(), "m_Clips", new AudioClipBase[0]).clip.audioClip);
            Assert.Null(Set(new AudioClipRandom(), "m_Clips", new AudioClipBase[] { null }).clip.audioClip);
        }

        [Fact]
        public void PlayAndPlayDelayedCombineThePlayersValuesWithTheClips()
        {
            AudioSource lSource = new AudioSource();
            AudioPlayer lPlayer = Set(Set(Player(lSource, Basic(0.8f, 2)), "m_Volume", 0.5f), "m_Pitch", 0.5f);
            lPlayer.Play();
            Assert.Equal("hit", lSource.clip.name);
            Assert.Equal(0.4f, lSource.volume, 3);
            Assert.Equal(1.5f, lSource.pitch);
            Assert.True(lSource.isPlaying);

            lSource.Stop();
            Set(lPlayer, "m_Pitch", 3f);
            lPlayer.PlayDelayed(1);
            Assert.Equal(3f, lSource.pitch);
            Assert.True(lSource.isPlaying);
        }

        [Fact]
        public void SettersAfterAPlayRecombineWithTheLastClip()
        {
            AudioSource lSource = new AudioSource();
            AudioPlayer lPlayer = Player(lSource, Basic(0.8f, 0.9f));
            lPlayer.Play();
            lPlayer.volume = 0.5f;
            lPlayer.pitch = 1.2f;
            Assert.Equal(0.4f, lSource.volume, 3);
            Assert.Equal(1.1f, lSource.pitch, 3);
        }

        [Fact]
        public void PauseUnPauseAndStopReachTheSource()
        {
            AudioSource lSource = new AudioSource();
            AudioPlayer lPlayer = Player(lSource, Basic(1, 1));
            lPlayer.Play();
            lPlayer.Pause();
            Assert.False(lSource.isPlaying);
            lPlayer.UnPause();
            Assert.True(lSource.isPlaying);
            lPlayer.Stop();
            Assert.False(lSource.isPlaying);
        }

        [Fact]
        public void PlayWithoutAnAudioClipDoesNotPlay()
        {
            StringWriter lLog = new StringWriter();
            Console.SetError(lLog);
            AudioSource lSource = new AudioSource();
            Player(lSource, null).Play();
            Assert.Contains("no audio clip is set", lLog.ToString());
            Player(lSource, new AudioClipRandom()).Play();
            Assert.False(lSource.isPlaying);
        }

        [Fact]
        public void AwakePlaysOnlyWhenPlayOnAwakeIsSet()
        {
            AudioSource lSource = new AudioSource();
            AudioPlayer lPlayer = Player(lSource, Basic(1, 1));
            MethodInfo lAwake = typeof(AudioPlayer).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic);
            lAwake.Invoke(lPlayer, null);
            Assert.False(lSource.isPlaying);
            Set(lPlayer, "m_PlayOnAwake", true);
            lAwake.Invoke(lPlayer, null);
            Assert.True(lSource.isPlaying);
        }
    }
}
