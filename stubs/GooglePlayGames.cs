// Stand-in for Google's Play Games service (sign-in, leaderboards, achievements), not rebuilt:
// there is no account here, so sign-in and reports answer false; each call is kept as one line.
// Also the five plugin types that src/GooglePlayGames names and nothing calls, left empty.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static void Activate()
        {
            Social.Active = new PlayGamesPlatform();
        }

        public void Authenticate(Action<bool> callback)
        {
            Engine.lines.Add("Play Games: sign-in");
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.lines.Add("Play Games: score " + score + " to " + board);
            callback(false);
        }

        public void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Engine.lines.Add("Play Games: progress " + progress + " to " + achievement);
            callback(false);
        }

        public void ShowLeaderboardUI()
        {
            Engine.lines.Add("Play Games: leaderboards shown");
        }

        public void ShowAchievementsUI()
        {
            Engine.lines.Add("Play Games: achievements shown");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}
