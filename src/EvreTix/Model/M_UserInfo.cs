/*
 * Holds a user's name, the only field that B_User fills.
 */
namespace EvreTix.Model
{
    public class M_UserInfo
    {
        public string UserName { get; set; }
    }
}
