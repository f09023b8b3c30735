// Namespaces that files import but take nothing from here.
namespace CALRILIO.UserControl
{
}

namespace DalneRia.Serialization
{
}

namespace DalneRia.Utilities
{
}

namespace NGUI.Extensions
{
}
