using System;

namespace ZenriDex.Core
{
    public static class Constants
    {
        /// <summary>
        /// ZenriDex's web site, which also serves the update feed.
        /// </summary>
        public static readonly Uri BaseUri = new Uri("https://updates.example/");
    }
}
