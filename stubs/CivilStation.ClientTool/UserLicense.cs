// Stand-in for the sign-in licence client (can't be had here): it always refuses, so nobody is ever signed in.
using System;

namespace CivilStation.ClientTool
{
    public sealed class UserLicense
    {
        private static readonly UserLicense sInstance = new UserLicense();

        public static UserLicense Instance
        {
            get
            {
                return sInstance;
            }
        }

        /// <summary>
        /// Always false: this stand-in signs nobody in.
        /// </summary>
        public bool IsLogined
        {
            get
            {
                return false;
            }
        }

        public void Logout()
        {
            throw new InvalidOperationException("Nobody is signed in.");
        }
    }
}
