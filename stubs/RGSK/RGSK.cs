// Stand-in for RGSK: the scripts only import the namespace.
namespace RGSK
{
	/// <summary>
	/// A namespace needs a type to exist, so this lets using RGSK compile.
	/// </summary>
	class Placeholder { }
}
