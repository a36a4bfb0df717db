using EvvaTo.Compilers.ELSAVIA;

namespace EvvaTo
{
}
