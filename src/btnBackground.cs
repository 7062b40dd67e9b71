/*
 * Shows one object of a set at a time and advances on each click, playing each entry's clip only
 * the first time it is shown; when isEnd is set, the first click also checks the connection and,
 * if connected, hides the ad banner and opens two menus.
 */
using UnityEngine;

public class btnBackground : MonoBehaviour {
		
		public GameObject[] os;

		public AudioClip[] clips;

		public int index = 0;


		public bool isEnd = false;

		public GameObject menu1;
		public GameObject menu2;


		TestConnect Connect;
		bool showEndOnce = true;
		
		void Start () {
				
				os[index].SetActive(true);

		}
		
		void Update () {
					
		}
		
		void OnMouseDown()
		{
				
				
				if(isEnd && showEndOnce)
				{
						showEndOnce = false;
						
						Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
						
						if(Connect.Connected)
						{
								MyAdsManager.HideBanner();
								
								GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner = false;
								
								menu1.SetActive(true);
								menu2.SetActive(true);
						}


						
				}
				
				index ++;
				
				// Wraps around: with three objects, index 2 becomes 3 and resets to 0. clips needs
				// at least as many entries as os.
				if(index >= os.Length )
				{
						index = 0;
				}
				
				
				foreach(GameObject go in os)
				{
						
						go.SetActive(false);

				}
				
				os[index].SetActive(true);
				
				
				if(clips[index] != null)
				{
						AudioSource.PlayClipAtPoint(clips[index] ,Vector3.zero);
						
						// Clearing the entry makes each clip play only once.
						clips[index] = null;
				}
				
		}
}
