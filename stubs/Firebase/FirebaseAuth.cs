// Stand-in for Firebase.Auth (FirebaseAuth, FirebaseUser): sign-in with a provider token gives a user id derived from the token, answered later while online.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Firebase.Auth
{
    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        public void SignInWithCredential(string providerToken, Action<FirebaseUser> done)
        {
            FirebaseGameObject.Later(true, () =>
            {
                FirebaseUser user = null;
                if (!string.IsNullOrEmpty(providerToken))
                {
                    byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(providerToken));
                    user = new FirebaseUser(Convert.ToHexString(hash).Substring(0, 28).ToLowerInvariant());
                }
                if (done != null)
                {
                    done(user);
                }
            });
        }
    }

    public class FirebaseUser
    {
        public string UserId { get; private set; }

        internal FirebaseUser(string userId)
        {
            UserId = userId;
        }
    }
}
