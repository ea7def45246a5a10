/// <summary>
/// An event held as a delegate with two arguments.
/// </summary>
public class DelegateEvent<T1, T2>
{
	public delegate void Handler( T1 iArg1, T2 iArg2 );

	private Handler mHandler;

	public DelegateEvent( Handler iHandler )
	{
		mHandler = iHandler;
	}

	public void Invoke( T1 iArg1, T2 iArg2 )
	{
		mHandler( iArg1, iArg2 );
	}
}
