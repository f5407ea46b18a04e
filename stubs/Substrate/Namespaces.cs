// Stands in for namespaces of the outside NBT library that the program imports but takes
// nothing from, so that its using lines compile.
namespace Substrate.NBT
{
}

namespace Substrate.Entities
{
}

namespace Substrate.TileEntities
{
}

namespace Substrate.TileItems
{
}

namespace Substrate.ImportExport
{
}
