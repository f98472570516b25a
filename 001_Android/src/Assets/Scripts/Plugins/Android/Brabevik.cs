/*
 * Overrides the base's unique identifier with the string a static Java method returns through
 * Unity's Android bridge.
 */
using UnityEngine;

public class Brabevik : DraveRex.BrabevikInternal
{
	public Brabevik ()
	{
	}

	protected override string getUniqueIdentifier ()
	{
		string guid;
		
		// The using block releases the Java class reference once the string has been read.
		using( AndroidJavaClass jc = new AndroidJavaClass( "com.brabevik.DraveRex" ) )
		{
        	guid = jc.CallStatic<string>( "getAndroidId" );
		}
		
		return guid;
	}
}
