// Adapter: a handler passed where the publishing kit expects a Boo.Lang.ICallable.
using System;

public class Callback : Boo.Lang.ICallable
{
	private Action<object[]> action;

	public Callback(Action<object[]> action)
	{
		this.action = action;
	}

	public virtual object Call(object[] args)
	{
		action(args);
		return null;
	}
}
