/*
 * Logs the names of this object and every descendant, one per line, in depth-first order with each
 * child before its own children. GetAllChilds recurses through the hierarchy, and o accumulates
 * the text.
 */
using UnityEngine;
using System.Collections.Generic;

public class heirarcygetter : MonoBehaviour 
{
	public List<Transform> childs;
	
	public string o;
	void Start () 
	{
		childs = new List<Transform>();
		
		childs.Add(transform);
		childs.AddRange(GetAllChilds(transform));
		
		for(int i=0; i<childs.Count; i++)
		{
			o += childs[i].name + "\n";
		}
		
		Debug.Log(o);
	}
	
	void Update () 
	{
		
	}
	
	List<Transform> GetAllChilds(Transform target)
	{
		List<Transform> trs = new List<Transform>();
		
		for(int i=0; i<target.childCount; i++)
		{
			trs.Add(target.GetChild(i));
			if(target.GetChild(i).childCount > 0)
			{
				trs.AddRange(GetAllChilds(target.GetChild(i)));
			}
		}
		
		return trs;
	}
}
