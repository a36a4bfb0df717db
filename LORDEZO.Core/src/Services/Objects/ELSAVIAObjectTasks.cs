/*
 * Declares the ELSAVIAObjectTasks class, which has no members.
 */
namespace LORDEZO.Core.Services.Objects
{
	public class ELSAVIAObjectTasks
	{
	}

}
