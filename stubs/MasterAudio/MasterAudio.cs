// Stand-in for the Master Audio library (outside code, not rebuilt): records the custom events and bus calls, keeps sound groups with their sources.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    // Every call the game makes, in order, e.g. "FireCustomEvent OnGameStart", "StopBus [VOICE OVER]".
    public static readonly List<string> Calls = new List<string>();
    // Sound groups by name; the host may fill a group's sources.
    public static readonly Dictionary<string, AudioGroupInfo> Groups = new Dictionary<string, AudioGroupInfo>();

    public class AudioGroupInfo
    {
        public string busName = "";
        public List<DarkTonic.MasterAudio.AudioInfo> _sources = new List<DarkTonic.MasterAudio.AudioInfo>();
    }

    public static void FireCustomEvent(string customEventName) => Calls.Add("FireCustomEvent " + customEventName);

    public static void StopBus(string busName)
    {
        Calls.Add("StopBus " + busName);
        foreach (var group in Groups.Values)
            if (group.busName == busName)
                foreach (var info in group._sources) info.source.Stop();
    }

    // An unknown group is created empty, as a group with no variations playing.
    public static AudioGroupInfo GetGroupInfo(string soundGroupName)
    {
        if (!Groups.TryGetValue(soundGroupName, out var group)) Groups[soundGroupName] = group = new AudioGroupInfo();
        return group;
    }
}

namespace DarkTonic.MasterAudio
{
    // One variation of a sound group: the source that plays it.
    public class AudioInfo
    {
        public AudioSource source;
    }
}
