using UnityEngine;
using EvvaRio;

/// <summary>
/// シーン名.
/// </summary>
public class SceneName
{
	/// <summary>
	/// Index by (int)Scene; the order must stay matched to the enum below.
	/// </summary>
	public static readonly string[] SceneNames = 
	{
		//Initialize -> Title.
		"Initialize",

		//Title
		"Title",

		//CharacterSelect
		"CharacterSelect",

		//Collection
		"Collection",

		//Gacha
		"Gacha",

		//CollectionDetails
		"CollectionDetails",

		//CharacterView
		"CharacterView",

		//Record
		"Record",

		//Option
		"Option",
		
		//Share
		"Share"

	};
	
	//SceneNamesの並びに依存しているので、シーンが追加されたら、ここも更新するよう.
	public enum Scene
	{
		/// <summary>
		/// Each value is its index in SceneNames.
		/// </summary>
		Initialize,
		Title,
		CharacterSelect,
		Collection,
		Gacha,
		CollectionDetails,
		CharacterView,
		Record,
		Option,
		Share,
	}
}
