using EvvaTo.Linkers.ColdFire;
using EvvaTo.Linkers.Arm;

namespace EvvaTo
{
}
