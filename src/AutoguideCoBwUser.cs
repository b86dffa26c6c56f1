/*
 * Wraps a listing site's user record, with its payload held in data.
 */
namespace Obsalin;

public class AutoguideCoBwUser
{
    public AutoguideCoBwUserData data { get; set; }

    public AutoguideCoBwUser()
    {
    }
}
