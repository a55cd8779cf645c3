/*
 * Gesture recognizer states, and a flags enum of swipe directions in which each basic direction is
 * one bit and the rest are unions of those bits.
 */
using System;

public enum TKGestureRecognizerState {
	Possible,
	Began,
	FailedOrEnded,
	RecognizedAndStillRecognizing,
	Recognized
}

[Flags]
public enum TKSwipeDirection {
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8,
	UpLeft = 16,
	DownLeft = 32,
	UpRight = 64,
	DownRight = 128,
	Horizontal = Left | Right,
	Vertical = Up | Down,
	Cardinal = Horizontal | Vertical,
	DiagonalUp = UpLeft | UpRight,
	DiagonalDown = DownLeft | DownRight,
	DiagonalLeft = UpLeft | DownLeft,
	DiagonalRight = UpRight | DownRight,
	Diagonal = DiagonalUp | DiagonalDown,
	RightSide = Right | DiagonalRight,
	LeftSide = Left | DiagonalLeft,
	TopSide = Up | DiagonalUp,
	BottomSide = Down | DiagonalDown,
	/// <summary>
	/// All combines every bit from 1 to 128, so its value is 255.
	/// </summary>
	All = Horizontal | Vertical | Diagonal
}
