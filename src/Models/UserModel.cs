/*
 * Plain data holder for a user's numeric id, email and name.
 */
namespace RALVAVEX.Web.Mvc.Models
{
    public class UserModel
    {
        public long ID { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }
    }
}
