// `using Utilities;` (Device.cs, PayManager.cs) names a namespace none of the app's code fills; declared here so it resolves.
namespace Utilities
{
}
