/*
 * Raises activation when the user taps screen quadrants in the order listed in Key, each tap
 * within IdleTimeout of the previous matching one. A correct tap advances the index and restarts
 * the countdown; a wrong tap or an expired countdown returns to the first step.
 */
using UnityEngine;

using System.Collections.Generic;

using UnityEngine.EventSystems;


public class HackActivatorQuadrants : HackActivator, IPointerDownHandler {
	
	public List<int> Key;
	public float IdleTimeout = .5f;

	private Vector2 _screenSize;
	private Vector2 _screenSizeHalf;

	private int _sequenceIndex;
	private float _idleCountdown;



	public void OnPointerDown(PointerEventData eventData) {
		int quad = GetQuadrant(eventData.position);

		if (Key[_sequenceIndex] == quad) {
			_idleCountdown = IdleTimeout;
			AdvanceInSequence();
		}
		else {
			RestartSequence();
		}
	}


	/// <summary>
	/// Screen size is read once, so the quadrant bounds follow the size at start.
	/// </summary>
	private void Start() {
		_screenSize = new Vector2(Screen.width, Screen.height);
		_screenSizeHalf = _screenSize / 2f;
	}

	private void Update() {
		if (0 < _idleCountdown) {
			_idleCountdown -= Time.deltaTime;
			if (0 >= _idleCountdown) {
				RestartSequence();
			}
		}
	}



	/// <summary>
	/// Quadrants run clockwise from top-left (Unity screen y grows upward): 1 top-left, 2
	/// top-right, 3 bottom-right, 4 bottom-left; points on a centre line count as left or bottom.
	/// </summary>
	private int GetQuadrant(Vector2 position) {
		int quad = 0;
		if (position.x <= _screenSizeHalf.x) {
			if (position.y <= _screenSizeHalf.y) {
				quad = 4;
			}
			else {
				quad = 1;
			}
		}
		else if (position.y <= _screenSizeHalf.y) {
			quad = 3;
		}
		else {
			quad = 2;
		}

		return quad;
	}


	private void RestartSequence() {
		_sequenceIndex = 0;
	}


	private void AdvanceInSequence() {
		++_sequenceIndex;
		// After the last key, activation fires and the index resets, so the sequence can be
		// entered again.
		if (Key.Count <= _sequenceIndex) {
			RaiseActivation();
			RestartSequence();
		}
	}

}
