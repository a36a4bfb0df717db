/*
 * The process image, made of separate Inputs and Outputs sets of the same variable-list type.
 */
namespace Velrazo.Ethercat.ProcessImage
{
    public class PxEthercatProcessImage
    {
        public PxEthercatProcessImage()
        {
            Inputs = new PxEthercatProcessIO();
            Outputs = new PxEthercatProcessIO();
        }

        public PxEthercatProcessIO Inputs { get; set; }
        public PxEthercatProcessIO Outputs { get; set; }
    }
}
