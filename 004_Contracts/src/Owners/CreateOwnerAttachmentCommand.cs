/*
 * Carries an attachment for the owner in OwnerId; every part, Image included, is a plain string.
 */
namespace Contracts.Owners
{
    public class CreateOwnerAttachmentCommand
    {
        public string OwnerId { get; set; }
        public string Image { get; set; }
        public string ImageName { get; set; }
        public string ImageType { get; set; }
        public string OriginalName { get; set; }
    }
}
