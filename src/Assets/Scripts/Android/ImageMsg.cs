/*
 * A serializable message made of four integer fields and an ordered list of frame entries, each
 * holding three integers. The list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ImageMsg {

	public int type;
	public int size;
	public int imagetype;
	public int loop;
	public List<ImgFrame> seq = new List<ImgFrame>();
}

[Serializable]
public class ImgFrame {

	public int frame;
	public int id;
	public int rate;
}
