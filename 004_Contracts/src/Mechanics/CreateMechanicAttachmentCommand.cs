/*
 * Request to attach an image of a given kind to a mechanic.
 */
namespace Contracts.Mechanics
{
    public class CreateMechanicAttachmentCommand
    {
        public string MechanicId { get; set; }

        public string Image { get; set; }
        public ImageType ImageType { get; set; }
    }
}
