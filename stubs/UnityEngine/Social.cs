// Stand-in for the Unity engine's Social API (the sign-in service): the local user signs in, and
// achievement progress is kept for this run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        public class LocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static readonly Dictionary<string, IAchievement> achievements = new Dictionary<string, IAchievement>();
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
            callback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.Values.ToArray()); }

        /// <summary>
        /// In this stub the call only logs each stored achievement's id and percentage to the
        /// console, whereas Unity opens the platform's own achievements screen.
        /// </summary>
        public static void ShowAchievementsUI()
        {
            foreach (IAchievement a in achievements.Values) Debug.Log("Achievement " + a.id + ": " + a.percentCompleted + "%");
        }
    }
}
