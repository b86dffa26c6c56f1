/*
 * Holds a showroom address as plain string properties that stay null until assigned.
 */
namespace Obsalin;

public class AutoguideCoBwShowroomAddress
{
    public string Pincode { get; set; } = null!;

    public string addressLine1 { get; set; } = null!;

    public string addressLine2 { get; set; } = null!;

    public string locality { get; set; } = null!;

    public string city { get; set; } = null!;

    public string state { get; set; } = null!;

    /// <summary>
    /// Coordinates are kept as text, so any numeric use needs parsing first.
    /// </summary>
    public string latitude { get; set; } = null!;

    public string longitude { get; set; } = null!;
}
