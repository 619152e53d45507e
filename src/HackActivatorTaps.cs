/*
 * Recognises a rhythm of clicks on this object's collider: the first click starts listening, and
 * each later click must come a number of seconds after the previous one that lies between Key[i].x
 * and Key[i].y. Matching every entry raises activation; a mismatch or waiting past MaxIdleTime
 * rejects. With Record set, clicks are not checked.
 */
using UnityEngine;

using System.Collections.Generic;



public class HackActivatorTaps : HackActivator {

	public bool Record;

	public float MaxIdleTime = 1f;
	public List<Vector2> Key;

	private bool _listening;
	private float _idleTime;
	private int _index;	
	

	private void OnMouseDown() {
		if (_listening) {
			// Seconds since the previous click, because _idleTime was reset to MaxIdleTime then;
			// e.g. MaxIdleTime 1 with 0.7 left gives 0.3.
			float time = MaxIdleTime - _idleTime;

			if (!Record) {
				if (0 <= _index && Key.Count > _index) {
					if (Key[_index].x <= time && Key[_index].y >= time) {
						++_index;
						if (Key.Count == _index) {
							Pass(true);
						}
					}
					else {
						Pass(false);
					}
				}
				else {
					_index = -1;
				}
			}			
		}
		else {
			_index = 0;
			_listening = true;
		}

		if (_listening) {
			_idleTime = MaxIdleTime;
		}
	}

	private void Update() {
		if (0 < _idleTime) {
			_idleTime -= Time.deltaTime;
			if (0 >= _idleTime) {
				Pass(false);
			}
		}
	}


	private void Pass(bool pass) {
		_idleTime = 0;
		_listening = false;

		if (pass) {
			Debug.Log("passed");
			RaiseActivation();
		}
		else {
			Debug.Log("rejected");
		}
	}
}
