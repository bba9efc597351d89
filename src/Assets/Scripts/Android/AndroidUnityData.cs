/*
 * A serializable record that carries one boolean status flag.
 */
using System;

[Serializable]
public class AndroidUnityData {

	public bool status;
}
