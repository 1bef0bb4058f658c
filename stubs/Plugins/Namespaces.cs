// Stand-in for the FatGameAwards and SO2 plug-ins: the scripts import their namespaces but call nothing in them.
namespace FatGameAwards { internal class Namespace { } }

namespace SO2 { internal class Namespace { } }
