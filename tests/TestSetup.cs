using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Every test gets an empty persistentDataPath of its own.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string DataPath;

	/// <summary>The game's Resources folder, found above the test's build folder.</summary>
	public static string ResourcesFolder()
	{
		DirectoryInfo dir = new DirectoryInfo( AppContext.BaseDirectory );
		while( !Directory.Exists( Path.Combine( dir.FullName, "002_GooglePlayGames" ) ) ) dir = dir.Parent;
		return Path.Combine( dir.FullName, "002_GooglePlayGames", "Resources" );
	}

	protected EngineTest()
	{
		UnityEngine.Resources.Folder = ResourcesFolder();
		DataPath = Path.Combine( Path.GetTempPath(), "gridrunner-tests", Guid.NewGuid().ToString( "N" ) );
		Environment.SetEnvironmentVariable( "PERSISTENT_DATA_PATH", DataPath );
	}

	public void Dispose()
	{
		if( Directory.Exists( DataPath ) ) Directory.Delete( DataPath, true );
	}
}
