// Stand-in for the PELDEBEX sign-in service, which can't be had here: the user whom the setting
// LoginUser names is signed in, with no password.
using System.Linq;
using PELDEBEX.Client.Access.Proxy;

namespace PELDEBEX.Client.SignIn
{
    public static class SignInService
    {
        public static void SignIn(string userName)
        {
            var user = ServerProvider.Server.UserDB.LoadAll().First(u => u.Name == userName);
            Global.Global.LoginUserId = user.Id;
            Global.Global.LoginContactId = user.ContactId;
        }
    }
}
