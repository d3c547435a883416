// Stands in for JsonFx: the game opens the namespace JsonFx.Json but uses nothing from it. A namespace with no type
// does not reach a referencing assembly, so it holds one empty internal class.
namespace JsonFx.Json
{
	internal class Placeholder { }
}
