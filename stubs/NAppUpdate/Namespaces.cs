// Stands in for namespaces of the outside updater (NAppUpdate) that the main window imports but
// takes nothing from, so that its using lines compile.
namespace NAppUpdate.Framework.Common
{
}

namespace NAppUpdate.Framework.Tasks
{
}
