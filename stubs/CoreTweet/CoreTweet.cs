// Stand-in for CoreTweet (the picture-posting service's client library, not available here): only the client calls
// CustomTweetDialog makes. The service is a sign-in service and this stand-in refuses every sign-in: each call that would
// reach the service throws TwitterException.
using System;
using System.Collections.Generic;
using System.IO;

namespace CoreTweet
{
    public class TwitterException : Exception
    {
        public TwitterException(string message) : base(message) { }

        /// <summary>
        /// Every call in this file that would reach the service throws this error at once, unlike
        /// CoreTweet, which sends the request and throws TwitterException only when the service
        /// answers with an error.
        /// </summary>
        internal static TwitterException Refused()
        {
            return new TwitterException("Sign-in refused: the posting service is not available.");
        }
    }

    public static class OAuth
    {
        public class OAuthSession
        {
            public Uri AuthorizeUri { get; set; }
        }

        public static OAuthSession Authorize(string consumerKey, string consumerSecret, string oauthCallback = "oob")
        {
            throw TwitterException.Refused();
        }

        public static Tokens GetTokens(this OAuthSession session, string pin)
        {
            throw TwitterException.Refused();
        }
    }

    public class Tokens
    {
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
        public string AccessToken { get; set; }
        public string AccessTokenSecret { get; set; }
        public string ScreenName { get; set; }

        public static Tokens Create(string consumerKey, string consumerSecret, string accessToken, string accessSecret)
        {
            return new Tokens { ConsumerKey = consumerKey, ConsumerSecret = consumerSecret, AccessToken = accessToken, AccessTokenSecret = accessSecret };
        }

        public Rest.Account Account { get { return new Rest.Account(); } }
        public Rest.Media Media { get { return new Rest.Media(); } }
        public Rest.Statuses Statuses { get { return new Rest.Statuses(); } }
    }

    public class UserResponse
    {
        public string ScreenName { get; set; }
    }

    public class MediaUploadResult
    {
        public long MediaId { get; set; }
    }

    public class StatusResponse
    {
    }
}

namespace CoreTweet.Rest
{
    public class Account
    {
        public UserResponse VerifyCredentials()
        {
            throw TwitterException.Refused();
        }
    }

    public class Media
    {
        public MediaUploadResult Upload(Stream media)
        {
            throw TwitterException.Refused();
        }
    }

    public class Statuses
    {
        public StatusResponse Update(string status, IEnumerable<long> media_ids)
        {
            throw TwitterException.Refused();
        }
    }
}
