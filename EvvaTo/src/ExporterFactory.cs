using EvvaTo.Exporters.CPP;
using EvvaTo.Exporters.DotNET;

namespace EvvaTo
{
}
