/*
 * Describes a stored license by its id, registrant, serial code, seat count and state.
 */
namespace ZenriDex.DTO
{
    public class LicenseDto
    {
        public int Id { get; set; }

        public string RegisteredTo { get; set; }

        public string SerialCode { get; set; }

        public int Seats { get; set; }

        public LicenseState State { get; set; }
    }
}
