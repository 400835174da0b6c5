using UnityEngine;

[System.Serializable]
public class siteLock : MonoBehaviour {

	public string[] sites;
	
	public string[] domains;
	public GameObject urlText;
	
	
	// Use this for initialization
	public void  Start (){
	}
	
	
	public string getDomain(string _url)
	{
	   if(_url == string.Empty) return string.Empty;
	   string[] arr = _url.Split("/"[0]);
	   string[] arr2 = arr[2].Split("."[0]);
	   string domain;
	   
	   // Keeps the last two labels, so "a.b.example.com" gives "example.com".
	   if(arr2.Length > 2) domain = arr2[arr2.Length-2]+"."+arr2[arr2.Length-1];
	   else domain = arr[2];
	   
	   return domain; 
	}

	public string getDocDomain(string _url)
	{
	   if(_url == string.Empty) return string.Empty;
	   string[] arr = _url.Split("/"[0]);
	   return arr[2]; 
	}
	
	
}
