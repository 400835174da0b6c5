/*
 * Extracts host names from a given URL or from the page URL reported by Application.absoluteURL.
 */
using UnityEngine;

[System.Serializable]
public class siteLockScript : MonoBehaviour {
	public string[] sites;
	
	public string[] domains;
	public GameObject urlText;
	public string exe;
	
	
	// Use this for initialization
	public void  Start (){
		
	}
	
	
	public string getDomain(string _url)
	{
	   if(_url == string.Empty) return string.Empty;
	   string[] arr = _url.Split("/"[0]);
	   string[] arr2 = arr[2].Split("."[0]);
	   string domain;
	   
	   if(arr2.Length > 2) 
		   if(arr2[0] == "www") domain = arr2[arr2.Length-2]+"."+arr2[arr2.Length-1];
		   else domain = arr[2];
	   else domain = arr[2];
	   
	   return domain; 
	}

	public string getDocDomain()
	{
	   string docDom = Application.absoluteURL;
	   // An empty page URL yields an empty result.
	   if(docDom == string.Empty) return string.Empty;
	   string[] arr = docDom.Split("/"[0]);
	   return arr[2]; 
	}
	
	
}
