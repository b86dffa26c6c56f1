/*
 * Holds one seller profile as settable properties with nested images and a showroom address; null!
 * only silences nullable warnings, so string and object members stay null until assigned.
 */
namespace Obsalin;

public class AutoguideCoBwUserData
{
    public string about { get; set; } = null!;

    public bool anonymous { get; set; }
    public bool has_phone { get; set; }
    public int id { get; set; }

    public AutoguideCoBwUserImages[] images { get; set; } = null!;

    public bool is_banned { get; set; }
    public bool is_business { get; set; }
    public bool is_phone_visible { get; set; }

    public string lang { get; set; } = null!;

    /// <summary>
    /// Typed as object, so any value fits here; readers must check its runtime type.
    /// </summary>
    public object locations { get; set; } = null!;

    public string name { get; set; } = null!;
    public bool name_provided { get; set; }

    public string phone { get; set; } = null!;

    public AutoguideCoBwShowroomAddress showroom_address { get; set; } = null!;

    public string verification_status { get; set; } = null!;
}
