/*
 * Plain data of the signed-in player, shared as Singleton<UserModel>.Instance; every field starts
 * at 0.
 */
namespace Galletor.Hunter.Model.User
{
    /// <summary>
    /// The signed-in player.
    /// </summary>
    public class UserModel
    {
        public int Uid;
        public int Level;
        public int Diamond;
        public int Viplv;
        public int VipPoint;
    }
}
