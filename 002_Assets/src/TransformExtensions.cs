/*
 * Extension methods on Unity's Transform that replace a local position, scale or rotation
 * outright, or change one component of it. The single-component setters copy the current vector,
 * alter one field and assign it back, since a field of the returned Vector3 copy cannot be set in
 * place.
 */
using UnityEngine;

/// <summary>
/// Sets one or all components of a transform's local position, scale or rotation, keeping the
/// others.
/// </summary>
public static class TransformExtensions {

	public static void SetLocalPosition(this Transform self, float x, float y, float z) {
		self.localPosition = new Vector3(x, y, z);
	}

	public static void SetLocalPositionX(this Transform self, float x) {
		// The change to the copy only takes effect through the assignment below.
		Vector3 v = self.localPosition;
		v.x = x;
		self.localPosition = v;
	}

	public static void SetLocalPositionY(this Transform self, float y) {
		Vector3 v = self.localPosition;
		v.y = y;
		self.localPosition = v;
	}

	public static void SetLocalPositionZ(this Transform self, float z) {
		Vector3 v = self.localPosition;
		v.z = z;
		self.localPosition = v;
	}

	public static void AddLocalPositionX(this Transform self, float x) {
		Vector3 v = self.localPosition;
		v.x += x;
		self.localPosition = v;
	}

	public static void SetLocalScale(this Transform self, float x, float y, float z) {
		self.localScale = new Vector3(x, y, z);
	}

	public static void SetLocalScaleX(this Transform self, float x) {
		Vector3 v = self.localScale;
		v.x = x;
		self.localScale = v;
	}

	public static void SetLocalScaleY(this Transform self, float y) {
		Vector3 v = self.localScale;
		v.y = y;
		self.localScale = v;
	}

	public static void SetLocalEulerAnglesY(this Transform self, float y) {
		// The kept angles are read back from the stored rotation, so they may come back as
		// equivalent values in 0 to 360 rather than as last written.
		Vector3 v = self.localEulerAngles;
		v.y = y;
		self.localEulerAngles = v;
	}

	public static void SetLocalEulerAnglesZ(this Transform self, float z) {
		Vector3 v = self.localEulerAngles;
		v.z = z;
		self.localEulerAngles = v;
	}

	/// <summary>Resets the local rotation to none.</summary>
	public static void SetLocalRotationO(this Transform self) {
		self.localRotation = Quaternion.identity;
	}
}
