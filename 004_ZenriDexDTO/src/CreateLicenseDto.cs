/*
 * Carries the email, registrant name and seat count for a new license.
 */
namespace ZenriDex.DTO
{
    public class CreateLicenseDto
    {
        public string Email { get; set; }
        public string RegisteredTo { get; set; }
        public int Seats { get; set; }
    }
}
