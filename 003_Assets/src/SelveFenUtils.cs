/*
 * Static helpers for a 2D Unity game: spawning icon or prefab copies, comparing and rotating
 * vectors, building layer masks, trimming text, mapping a language name to a two-letter code, and
 * probing around a box or circle collider with short rays. Both probe methods scale the collider
 * by the anchor's absolute local scale, place points on its edges, optionally rotate them by the
 * anchor's z angle, move them to the anchor's position and cast each through CastRayAgainstLayer.
 * They return CollisionDirection flag sets, which CheckDirectionFlag reads.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using UnityEngine.SocialPlatforms;

public class SelveFenUtils
{
		[System.FlagsAttribute]
		public enum CollisionDirection
		{
				/// <summary>
				/// None is bit 0 rather than zero, so the probe methods can start from it, OR in
				/// direction bits, and remove it again by subtracting one.
				/// </summary>
				None = 1 << 0,
				FromBellow = 1 << 1,
				FromTop = 1 << 2,
				FromLeft = 1 << 3,
				FromRight = 1 << 4,
		}

		/// <summary>
		/// Path under a Resources folder; NewGameObject appends the colour name, the icon type name
		/// and "Prefab" to it, so the trailing slash is needed.
		/// </summary>
		public static string iconPrefabsBasePath = "Prefabs/DebugPrefabs/IconGameObjects/";

		/// <summary>
		/// Member names become text in the resource path, so renaming one here or in IconType
		/// changes which prefab NewGameObject loads.
		/// </summary>
		public enum IconColor
		{
				Gray,
				Blue,
				Cyan,
				Red
		}

		public enum IconType
		{
				Tab
		}

		public static GameObject NewGameObject(string name, string tag, SelveFenUtils.IconType iconType = IconType.Tab, SelveFenUtils.IconColor iconColor = IconColor.Gray)
		{
				// Gray and Tab build "Prefabs/DebugPrefabs/IconGameObjects/GrayTabPrefab"; if no
				// prefab is found the method returns null before instantiating.
				GameObject go = Resources.Load<GameObject>(iconPrefabsBasePath + iconColor.ToString() + iconType.ToString() + "Prefab");
				if (go == null) {
						return null;
				}
				GameObject nG = UnityEngine.Object.Instantiate(go) as GameObject;
				nG.name = name;
				nG.tag = tag;
				return nG;
		}



		public static GameObject InstantiatePrefab(GameObject prefab, Vector3 offset, Transform parent = null)
		{
				GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
				go.transform.position += offset;
				// Unity appends "(Clone)" to instantiated names; removing it leaves the prefab's
				// own name.
				go.name = go.name.Replace("(Clone)", string.Empty);
				if (parent != null) {
						// The copy starts at the prefab's stored position plus offset, and
						// assigning parent keeps that world position, so the offset is not
						// relative to the parent.
						go.transform.parent = parent;
				}

				return go;
		}


		public static bool CompareVector3(Vector3 a, Vector3 b)
		{
				// Each axis goes through Mathf.Approximately, and any one mismatch gives false.
				return Mathf.Approximately(a.x, b.x) & Mathf.Approximately(a.y, b.y) & Mathf.Approximately(a.z, b.z);
		}

		public static bool CompareVector3(Vector3 a, Vector3 b, float errorMargin)
		{

				// Inclusive per-axis tolerance: with margin 0.1, (0,0,0) and (0.1,0.05,-0.1) count
				// as equal.
				return Mathf.Abs(b.x - a.x) <= errorMargin & Mathf.Abs(b.y - a.y) <= errorMargin & Mathf.Abs(b.z - a.z) <= errorMargin;
		}

		public static Vector2 RotateVector2(Vector2 original, float degrees)
		{
				Vector2 newV2 = Vector3.zero;
				// Counterclockwise rotation about the origin after converting degrees to radians:
				// (1,0) rotated by 90 gives about (0,1).
				newV2.x = Mathf.Cos(Mathf.Deg2Rad * degrees) * original.x - Mathf.Sin(Mathf.Deg2Rad * degrees) * original.y;
				newV2.y = Mathf.Sin(Mathf.Deg2Rad * degrees) * original.x + Mathf.Cos(Mathf.Deg2Rad * degrees) * original.y;
				return newV2;
		}

		/// <summary>
		/// Casts five short rays down from the lower edge, five up from the upper edge and up to
		/// five rightward from the right edge, each group stopping at its first hit. A downward hit
		/// sets FromTop, an upward hit FromBellow and a rightward hit FromLeft; with no hit the
		/// result is None.
		/// </summary>
		public static CollisionDirection CheckCollisionDirectionWithBox(int layerMask, bool drawDebugData, BoxCollider2D boxCollider, Transform anchor, bool useRotation = false)
		{
				CollisionDirection colDir = CollisionDirection.None;
				//Center and size and scaled with localScale
				Vector2 center = new Vector2(boxCollider.center.x * Mathf.Abs(anchor.localScale.x), boxCollider.center.y * Mathf.Abs(anchor.localScale.y));
				Vector2 size = new Vector2(boxCollider.size.x * Mathf.Abs(anchor.localScale.x), boxCollider.size.y * Mathf.Abs(anchor.localScale.y));

				// condition1 records any hit, condition2 a downward hit, condition3 an upward hit;
				// the last two narrow the side pass.
				bool condition1 = false;
				bool condition2 = false;
				bool condition3 = false;
				//checking top 
				for (int i = 0; i < 5; i++) {
						Vector2 originPoint = Vector2.zero;
						originPoint += center;
						// Points run along the lower edge from right to left in quarter-width
						// steps: for width 2 centred at 0, x is 1, 0.5, 0, -0.5, -1.
						originPoint.y -= size.y / 2f;
						originPoint.x += size.x / 2f;
						originPoint.x -= i * size.x / 4f;

						Vector2 endPoint = originPoint - Vector2.up * 0.2f;
						if (useRotation) {
								// Rotation is about the anchor's pivot, not the collider centre,
								// and happens before the shift to world position; it uses only the
								// z angle.
								originPoint = RotateVector2(originPoint, anchor.eulerAngles.z);
								endPoint = RotateVector2(endPoint, anchor.eulerAngles.z);

						}

						originPoint.x += anchor.position.x;
						originPoint.y += anchor.position.y;

						endPoint.x += anchor.position.x;
						endPoint.y += anchor.position.y;

						RaycastHit2D hitInfoR = CastRayAgainstLayer(layerMask, drawDebugData, originPoint, endPoint);
						if (hitInfoR) {
								colDir |= CollisionDirection.FromTop;
								condition1 = true;
								condition2 = true;
								break;
						}
				}
				//checking Bellow 
				for (int i = 0; i < 5; i++) {
						Vector2 originPoint = Vector2.zero;
						originPoint += center;
						originPoint.y += size.y / 2f;
						originPoint.x += size.x / 2f;
						originPoint.x -= i * size.x / 4f;

						Vector2 endPoint = originPoint + Vector2.up * 0.2f;
						if (useRotation) {
								originPoint = RotateVector2(originPoint, anchor.eulerAngles.z);
								endPoint = RotateVector2(endPoint, anchor.eulerAngles.z);
						}
						originPoint.x += anchor.position.x;
						originPoint.y += anchor.position.y;

						endPoint.x += anchor.position.x;
						endPoint.y += anchor.position.y;
						RaycastHit2D hitInfoR = CastRayAgainstLayer(layerMask, drawDebugData, originPoint, endPoint);
						if (hitInfoR) {
								colDir |= CollisionDirection.FromBellow;
								condition1 = true;
								condition3 = true;
								break;
						}
				}

				// A downward hit skips side points 0 and 1 (lower corner and lower quarter); an
				// upward hit stops before points 3 and 4. With both, only the middle point, i = 2,
				// is cast.
				int initialI = 0;
				if (condition2) {
						initialI = 2;
				}
				int finalI = 5;
				if (condition3) {
						finalI = 3;
				}
				for (int i = initialI; i < finalI; i++) {
						Vector2 originPoint = Vector2.zero;
						originPoint += center;
						originPoint.y -= size.y / 2f;
						originPoint.x += size.x / 2f;
						// Points climb the right edge from the lower corner in quarter-height
						// steps: for height 2 centred at 0, y is -1, -0.5, 0, 0.5, 1.
						originPoint.y += i * size.y / 4f;

						Vector2 endPoint = originPoint + Vector2.right * 0.2f;
						if (useRotation) {
								originPoint = RotateVector2(originPoint, anchor.eulerAngles.z);
								endPoint = RotateVector2(endPoint, anchor.eulerAngles.z);
						}
						originPoint.x += anchor.position.x;
						originPoint.y += anchor.position.y;

						endPoint.x += anchor.position.x;
						endPoint.y += anchor.position.y;

						RaycastHit2D hitInfoR = CastRayAgainstLayer(layerMask, drawDebugData, originPoint, endPoint);
						if (hitInfoR) {
								colDir |= CollisionDirection.FromLeft;
								condition1 = true;
								break;
						}
				}

				if (condition1) {
						// The None bit is still set, so subtracting one clears exactly that bit:
						// None|FromTop is 5, and 5 - 1 = 4, FromTop alone.
						colDir--;
				}
				return colDir;
		}

		/// <summary>
		/// Same probe pattern and flag rules as the box version, with the diameter in place of the
		/// size.
		/// </summary>
		public static CollisionDirection CheckCollisionDirectionWithCircle(int layerMask, bool drawDebugData, CircleCollider2D circleCollider, Transform anchor, bool useRotation = false)
		{
				CollisionDirection colDir = CollisionDirection.None;
				//Center and size and scaled with localScale
				Vector2 center = new Vector2(circleCollider.center.x * Mathf.Abs(anchor.localScale.x), circleCollider.center.y * Mathf.Abs(anchor.localScale.y));
				// Both components hold the scaled diameter, so probe points lie on the square around
				// the circle.
				Vector2 size = new Vector2(2 * circleCollider.radius * Mathf.Abs(anchor.localScale.x), 2 * circleCollider.radius * Mathf.Abs(anchor.localScale.y));

				bool condition1 = false;
				bool condition2 = false;
				bool condition3 = false;
				//checking top 
				for (int i = 0; i < 5; i++) {
						Vector2 originPoint = Vector2.zero;
						originPoint += center;
						// With radius 0.5 at scale 1, x offsets are 0.5, 0.25, 0, -0.25, -0.5, so
						// the two end points are corners of the bounding square and lie off the
						// circle.
						originPoint.y -= size.y / 2f;
						originPoint.x += size.x / 2f;
						originPoint.x -= i * size.x / 4f;

						Vector2 endPoint = originPoint - Vector2.up * 0.2f;
						if (useRotation) {
								originPoint = RotateVector2(originPoint, anchor.eulerAngles.z);
								endPoint = RotateVector2(endPoint, anchor.eulerAngles.z);

						}

						originPoint.x += anchor.position.x;
						originPoint.y += anchor.position.y;

						endPoint.x += anchor.position.x;
						endPoint.y += anchor.position.y;

						RaycastHit2D hitInfoR = CastRayAgainstLayer(layerMask, drawDebugData, originPoint, endPoint);
						if (hitInfoR) {
								colDir |= CollisionDirection.FromTop;
								condition1 = true;
								condition2 = true;
								break;
						}
				}
				//checking Bellow 
				for (int i = 0; i < 5; i++) {
						Vector2 originPoint = Vector2.zero;
						originPoint += center;
						originPoint.y += size.y / 2f;
						originPoint.x += size.x / 2f;
						originPoint.x -= i * size.x / 4f;

						Vector2 endPoint = originPoint + Vector2.up * 0.2f;
						if (useRotation) {
								originPoint = RotateVector2(originPoint, anchor.eulerAngles.z);
								endPoint = RotateVector2(endPoint, anchor.eulerAngles.z);
						}
						originPoint.x += anchor.position.x;
						originPoint.y += anchor.position.y;

						endPoint.x += anchor.position.x;
						endPoint.y += anchor.position.y;
						RaycastHit2D hitInfoR = CastRayAgainstLayer(layerMask, drawDebugData, originPoint, endPoint);
						if (hitInfoR) {
								colDir |= CollisionDirection.FromBellow;
								condition1 = true;
								condition3 = true;
								break;
						}
				}

				int initialIWithCircle = 0;
				if (condition2) {
						initialIWithCircle = 2;
				}
				int finalIWithCircle = 5;
				if (condition3) {
						finalIWithCircle = 3;
				}
				for (int i = initialIWithCircle; i < finalIWithCircle; i++) {
						Vector2 originPoint = Vector2.zero;
						originPoint += center;
						originPoint.y -= size.y / 2f;
						originPoint.x += size.x / 2f;
						originPoint.y += i * size.y / 4f;

						Vector2 endPoint = originPoint + Vector2.right * 0.2f;
						if (useRotation) {
								originPoint = RotateVector2(originPoint, anchor.eulerAngles.z);
								endPoint = RotateVector2(endPoint, anchor.eulerAngles.z);
						}
						originPoint.x += anchor.position.x;
						originPoint.y += anchor.position.y;

						endPoint.x += anchor.position.x;
						endPoint.y += anchor.position.y;

						RaycastHit2D hitInfoR = CastRayAgainstLayer(layerMask, drawDebugData, originPoint, endPoint);
						if (hitInfoR) {
								colDir |= CollisionDirection.FromLeft;
								condition1 = true;
								break;
						}
				}

				if (condition1) {
						colDir--;
				}
				return colDir;
		}

		/// <summary>
		/// True only when every bit of value is set: for FromTop|FromLeft (12), FromTop (4) gives
		/// true and FromTop|FromBellow (6) gives false. None tests true only for a result with no
		/// hit.
		/// </summary>
		public static bool CheckDirectionFlag(CollisionDirection variable, CollisionDirection value)
		{
				return (variable & value) == value;
		}



		public static RaycastHit2D CastRayAgainstLayer(int layerMask, bool drawDebugData, Vector2 originPoint, Vector2 endPoint)
		{
				Vector2 directionToMove = (endPoint - originPoint).normalized;
				float distanceToMove = Mathf.Abs((endPoint - originPoint).magnitude);
				// RaycastHit2D converts to true when a collider in the mask was hit, which is how
				// the probe methods test it.
				RaycastHit2D hitInfo = Physics2D.Raycast(originPoint, directionToMove, distanceToMove, layerMask);

				return hitInfo;
		}

		public static int LayerMaskFromLayerName(string layerName)
		{
				int enviromentLayer = LayerMask.NameToLayer(layerName);
				// One bit per layer index: layer 8 gives 1 << 8 = 256.
				int layerMask = 1 << enviromentLayer;
				return layerMask;

		}

		public static string TrimString(string str, int maxLength)
		{
				string _str = str;
				if (str.Length > maxLength) {
						// Kept text plus three dots equals maxLength: "Hello World" with maxLength
						// 8 becomes "Hello...". Trimming needs maxLength of at least 3, or
						// Substring throws.
						_str = str.Substring(0, maxLength - 3);//This -3 is to account for the three dots here....
						_str += "...";
				}
				return _str;
		}

	public static string LanguageEnglishNameToLanguageCode(string languageEnglishName)
	{
		// Exact, case-sensitive match on a neutral culture's English name, so "French" gives "fr";
		// any unmatched name falls back to "en".
		foreach (System.Globalization.CultureInfo culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures))
			if (culture.EnglishName == languageEnglishName) return culture.TwoLetterISOLanguageName;
		return "en";
	}

	public static string GetLanguageInCode()
	{
		// An unmatched name from I18NManager.languageManager yields "en" through the lookup above.
		string securedLanguageKey = I18NManager.languageManager.GetSystemLanguageEnglishName();
		string securedCode = LanguageEnglishNameToLanguageCode(securedLanguageKey);
		return securedCode;
	}
}
