/*
 * Describes one profile picture; its id is a long, unlike the int profile id.
 */
namespace Obsalin;

public class AutoguideCoBwUserImages
{
    public string external_id { get; set; } = null!;

    public int height { get; set; }
    public long id { get; set; }

    public string url { get; set; } = null!;
}
