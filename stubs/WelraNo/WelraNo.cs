// Stands in for the WelraNo library: the game opens the namespace but uses nothing from it. A namespace with no type
// does not reach a referencing assembly, so it holds one empty internal class.
namespace WelraNo
{
	internal class Placeholder { }
}
