/*
 * Gives each test its own empty data folder through the process-wide PERSISTENT_DATA_PATH
 * variable, with tests run one at a time.
 */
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

	protected EngineTest()
	{
		UnityEngine.Resources.Folder = Program.FindResources();
		DataPath = Path.Combine( Path.GetTempPath(), "gridrunner-tests", Guid.NewGuid().ToString( "N" ) );
		Environment.SetEnvironmentVariable( "PERSISTENT_DATA_PATH", DataPath );
	}

	public void Dispose()
	{
		// Deletes the folder recursively, only if the test created it.
		if( Directory.Exists( DataPath ) ) Directory.Delete( DataPath, true );
	}
}
