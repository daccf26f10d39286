/*
 * Reads the full screen into a temporary RGB24 texture, encodes it as JPG bytes and destroys the
 * texture before returning the bytes.
 */
using UnityEngine;

public sealed class LogviewScreenCapture {
	public static byte[] captureScreenToJPG() {
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D screenshotTexture = 
			new Texture2D(width, height, TextureFormat.RGB24, false);
		
		screenshotTexture.ReadPixels(new Rect(0, 0, width, height),0,0);
		screenshotTexture.Apply();
		
		byte [] resBytes = screenshotTexture.EncodeToJPG();
		Object.Destroy(screenshotTexture);
		
		return resBytes;
	}
}
