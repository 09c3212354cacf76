/*
 * Builds girl objects by cloning a shared template and filling its sprite parts from one of nine
 * sprite lists. Awake copies the template and lists into static fields, so it must run before any
 * static method is called. GetGirl with no argument picks a random variation; InitGirl restyles an
 * existing instance instead of cloning one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GirlFactory : MonoBehaviour
{
	public const int GIRL_VARIATIONS = 9;

	public GirlObject 		girlTemplate;

	public List<Sprite> girl0Parts;
	public List<Sprite> girl1Parts;
	public List<Sprite> girl2Parts;
	public List<Sprite> girl3Parts;
	public List<Sprite> girl4Parts;
	public List<Sprite> girl5Parts;
	public List<Sprite> girl6Parts;
	public List<Sprite> girl7Parts;
	public List<Sprite> girl8Parts;

	public static GirlObject GirlTemplate;

	static List<List<Sprite>> m_partsCollection;

	void Awake()
	{
		GirlTemplate = girlTemplate;

		m_partsCollection = new List<List<Sprite>>();
		m_partsCollection.Add(girl0Parts);
		m_partsCollection.Add(girl1Parts);
		m_partsCollection.Add(girl2Parts);
		m_partsCollection.Add(girl3Parts);
		m_partsCollection.Add(girl4Parts);
		m_partsCollection.Add(girl5Parts);
		m_partsCollection.Add(girl6Parts);
		m_partsCollection.Add(girl7Parts);
		m_partsCollection.Add(girl8Parts);
	}

	public static GirlObject GetGirl()
	{
		// Integer Random.Range excludes its maximum, so this picks 0 to Count - 1.
		int girlIndex = Random.Range(0, m_partsCollection.Count);
		
		return GetGirl(girlIndex);
	}

	public static GirlObject GetGirl(int girlIndex)
	{
		GameObject girlGameObject = GameObject.Instantiate(GirlTemplate.gameObject) as GameObject;
		

		GirlObject girl 			= girlGameObject.GetComponent<GirlObject>();
		
		List<Sprite> girlData 		= m_partsCollection[girlIndex];
		
		// Sprite i goes to part i, so the object needs at least as many parts as the chosen list
		// has sprites.
		for(int i = 0; i < girlData.Count; i++)
		{
			girl.parts[i].sprite 	= girlData[i];
		}

		return girl;
	}

	public static void InitGirl(GameObject girlInstance)
	{
		int girlIndex 				= Random.Range(0, m_partsCollection.Count);
		
		GirlObject girl 			= girlInstance.GetComponent<GirlObject>();
		
		List<Sprite> girlData 		= m_partsCollection[girlIndex];
		
		for(int i = 0; i < girlData.Count; i++)
		{
			girl.parts[i].sprite 	= girlData[i];
		}
	}
}
