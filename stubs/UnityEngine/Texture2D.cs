// Stand-in for the Unity engine's Texture2D. There is no renderer, so pixels read from the
// screen are blank and encode to a blank PNG.
using System;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		internal static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC");

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			return (byte[])BlankPng.Clone();
		}
	}
}
