using System.IO;
using EvvaRio;
using Xunit;

public class Row
{
	public int ID;
	public string Name;
	public int Rate;
}

/// <summary>Rows found, searched, added, replaced and deleted, and changed tables flushed.</summary>
public class TableDataTests : EngineTest
{
	const string Table = "<xml><Element><ID>1</ID><Name>copper</Name><Rate>2</Rate></Element>" +
		"<Element><ID>2</ID><Name>silver</Name><Rate>5</Rate></Element>" +
		"<Element><ID>key</ID><Name>text id</Name><Rate>9</Rate></Element></xml>";

	[Fact]
	public void FindSearchAddDeleteAndFlush()
	{
		var tdm = new TableDataManager();
		tdm.ReplaceData( "rows", Table );

		Assert.Equal( "copper", tdm.Find<Row>( "rows", "1" ).Name );
		Assert.Equal( "silver", tdm.Find<Row>( "rows", "2" ).Name );
		Assert.Equal( "text id", tdm.Find<Row>( "rows", "key" ).Name );
		Assert.Null( tdm.Find<Row>( "rows", "7" ) );
		Assert.Equal( new[] { "silver", "text id" }, tdm.Search<Row>( "rows", "Rate>4" ).ConvertAll( r => r.Name ) );

		tdm.AddData( "rows", "<xml><Element><ID>3</ID><Name>gold</Name><Rate>10</Rate></Element>" +
			"<Element><ID>1</ID><Name>bronze</Name><Rate>2</Rate><TDM-Control>A</TDM-Control></Element>" +
			"<Element><ID>2</ID><TDM-Control>D</TDM-Control></Element>" +
			"<Element><ID>4</ID><Name>ignored</Name><TDM-Control>X</TDM-Control></Element>" +
			"<Element><ID>key</ID><Name>text key</Name></Element>" +
			"<Element><ID>5</ID><Name>huge</Name><Rate>99999999999</Rate></Element></xml>" );
		// The cached rows give way to the added, replaced and deleted ones; a text ID is replaced
		// too, and a value that doesn't fit its field is skipped.
		Assert.Equal( "bronze", tdm.Find<Row>( "rows", "1" ).Name );
		Assert.Null( tdm.Find<Row>( "rows", "2" ) );
		Assert.Equal( "text key", Assert.Single( tdm.Search<Row>( "rows", "ID='key'" ) ).Name );
		Assert.Equal( "huge", tdm.Find<Row>( "rows", "5" ).Name );
		tdm.Flush();

		string saved = File.ReadAllText( Path.Combine( DataPath, "table", "rows" ) );
		Assert.Contains( "gold", saved );
		Assert.Contains( "bronze", saved );
		Assert.DoesNotContain( "silver", saved );
		Assert.DoesNotContain( "ignored", saved );

		// A whole table replaced drops the cached rows.
		tdm.ReplaceData( "rows", "<xml><Element><ID>2</ID><Name>platinum</Name></Element></xml>" );
		Assert.Equal( "platinum", tdm.Find<Row>( "rows", "2" ).Name );
	}

	[Fact]
	public void MissingTableIsEmptyNotAnError()
	{
		var tdm = new TableDataManager();
		Assert.Empty( tdm.Search<Row>( "absent" ) );
		Assert.Null( tdm.Find<Row>( "absent", "1" ) );
	}
}
