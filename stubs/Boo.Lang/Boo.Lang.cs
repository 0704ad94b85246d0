// Stand-in for Boo.Lang (the UnityScript runtime): the ICallable that the publishing kit's callbacks are typed as.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
