/*
 * Disposable profiling scope whose constructor and Dispose both do nothing.
 */
using UnityEngine;
using System;

public class ProfileSample : IDisposable {
	public ProfileSample(string name){
	}
	
	public void Dispose(){
		
	}
}
