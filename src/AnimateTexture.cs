/*
 * Scrolls the renderer's main texture sideways each frame, forward or, when reverse is set,
 * backward.
 */
using UnityEngine;

public class AnimateTexture : MonoBehaviour {

	public bool reverse;
		private float offset = 0.0f;
		public float scrollSpeed = 1.0f;
		
		void Start () 
		{
			
		}
		
		// Update is called once per frame
		void Update()
		{
		
		if(!reverse)
		{
				// The offset moves scrollSpeed/10 per second. At scrollSpeed 1 and 60 fps that is
				// about 0.0017 per frame, so one texture width takes 10 s.
				offset += (Time.deltaTime*scrollSpeed)/10;
				GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
		}
		
		if(reverse)
		{
			offset -= (Time.deltaTime*scrollSpeed)/10;
			GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));

		}
		
		
		}
}
