/*
 * Draws a free-rotation gizmo for a 3D model with OpenGL immediate mode, and uses the name stack
 * so the same pass can serve selection picking. Draw works out three pivot candidates along the
 * model's local Z axis (top, centre, bottom). It can draw a pick cube at each candidate, then
 * draws the gizmo at the chosen one through DrawFreeRot. The shared m_HotIndex decides what is
 * shown and highlighted: 1–6 are ring quadrants and arrows, 7–9 are axis handle cubes, 10–12 are
 * pivot cubes and 13 is the reset button. DrawFreeRot writes world positions into m_DrawLocation,
 * and DrawLocation reads them back, so it is only current after a draw.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
	internal class ManipulatorRotFree : ManipulatorMulti
	{
		/// <summary>
		/// Which of the three dials (1–3) on a hot ring is highlighted; it also picks the hint text
		/// for ring hover.
		/// </summary>
		private int m_SubIndex;

		/// <summary>
		/// When false, the idle rings, arrows and dials are hidden, but the gradation circles still
		/// show while an axis cube (7–9) is hot.
		/// </summary>
		private bool m_RotationHandle = true;

		/// <summary>
		/// Gates drawing of the three pivot-position cubes in Draw.
		/// </summary>
		private bool m_ChangeRotationPosition = true;

		/// <summary>
		/// Gates drawing of the reset button in DrawFreeRot.
		/// </summary>
		private bool m_ResetRotation = true;

		public int SubIndex
		{
			get
			{
				return m_SubIndex;
			}
			set
			{
				m_SubIndex = value;
			}
		}

		public Vector3 DrawLocation
		{
			get
			{
				// Indices 1–6 (rings and arrows) report the gizmo centre stored by DrawFreeRot;
				// any other index falls back to the model location.
				if (m_Index < 1)
				{
					return m_Location;
				}
				if (m_Index < 7)
				{
					return m_DrawLocation[0];
				}
				return m_Location;
			}
		}

		public string Hint
		{
			get
			{
				string result = "";
				// This branch also covers -1 and 0, so with no hot part the dial hint is used; if
				// SubIndex is not 1–3 the result stays an empty string.
				if (m_HotIndex <= 6)
				{
					if (m_SubIndex == 1)
					{
						result = Properties.Resources.manipulatorRothint1;
					}
					else if (m_SubIndex == 2)
					{
						result = Properties.Resources.manipulatorRothint2;
					}
					else if (m_SubIndex == 3)
					{
						result = Properties.Resources.manipulatorRothint3;
					}
				}
				else if (m_HotIndex == 10 || m_HotIndex == 11 || m_HotIndex == 12)
				{
					result = Properties.Resources.manipulatorChangeLocatehint;
				}
				else if (m_HotIndex == 13)
				{
					result = Properties.Resources.manipulatorRotationResethint;
				}
				else
				{
					// Reached for the axis handle cubes 7–9 and for any index above 13.
					result = Properties.Resources.manipulatorRothint4;
				}
				return result;
			}
		}

		public bool RotationHandle
		{
			set
			{
				m_RotationHandle = value;
			}
		}

		public bool ChangeRotationPosition
		{
			get
			{
				return m_ChangeRotationPosition;
			}
			set
			{
				m_ChangeRotationPosition = value;
			}
		}

		public bool ResetRotation
		{
			set
			{
				m_ResetRotation = value;
			}
		}

		public ManipulatorRotFree()
		{
			m_Location = default(Vector3);
			m_Size = new Vector3(0.4f, 0.4f, 0.4f);
			m_Ambient = 0.4f;
			m_Specular = 0.1f;
			m_QuatModel = new Quaternion(0f, 0f, 0f, 1f);
			m_QuatManipulator = new Quaternion(0f, 0f, 0f, 1f);
			m_Primitive = new _2xPrimitive();
			// DrawFreeRot writes slot 12, so RotModeIndex must have at least 13 names or the store
			// throws IndexOutOfRangeException.
			m_DrawLocation = new Vector3[Enum.GetNames(typeof(RotModeIndex)).Length];
			m_HotIndex = -1;
			m_PriHitIndex = -1;
			m_ModelAABB = new List<Vector3>();
			m_IsVisibled_AABB = true;
			m_TextureID = new int[1];
			m_ButtonAnimationIndex = 0;
			// Used by the reset button's hover scale: with last index 10, animation index 5 gives
			// scale 1 + 0.3·5/10 = 1.15.
			m_ButtonAnimationLastIndex = 10;
		}

		/// <summary>
		/// Keeps the first hit of a pick pass, then lets only indices below 10 (rings, arrows, axis
		/// cubes) replace it. For example, hits 11 then 3 give 3, while hits 3 then 11 stay 3. The
		/// priority holds until m_PriHitIndex goes back below zero.
		/// </summary>
		public int JudgeHit(int Index)
		{
			if (m_PriHitIndex < 0)
			{
				m_PriHitIndex = Index;
			}
			else if (Index < 10)
			{
				m_PriHitIndex = Index;
			}
			return m_PriHitIndex;
		}

		public void Draw(ModelDrawOperation Operation, int Locate, bool multi, _2xCamera camera, bool shift_key)
		{
			// Dimension, protractor and comment models skip the shape, but a multi-selection
			// always draws it.
			if ((m_ModelType != ModelType.eModelTypeDimension && m_ModelType != ModelType.eModelTypeProtractor && m_ModelType != ModelType.eModelTypeComment) || m_ModelMulti)
			{
				DrawModelShape();
			}
			Matrix4 rotation = default(Matrix4);
			Vector3[] positions = new Vector3[3];
			for (int i = 0; i < 3; i++)
			{
				Vector3 offset = new Vector3(0f, 0f, 0f);
				// Offsets are +Z/2, 0 and −Z/2 in model space. For example, ModelSize.Z = 2, an
				// identity rotation and the origin as location give (0,0,1), (0,0,0) and (0,0,−1).
				if (i == 0)
				{
					offset.Z = m_ModelSize.Z / 2f;
				}
				else if (i == 2)
				{
					offset.Z = (0f - m_ModelSize.Z) / 2f;
				}
				rotation = Matrix4.CreateFromQuaternion(m_QuatModel);
				positions[i] = Vector3.TransformPosition(offset, rotation);
				positions[i] += m_Location;
			}
			// These model types and multi-selections always rotate about the centre candidate, and
			// they get no pivot cubes.
			if (m_ModelType == ModelType.eModelTypeDimension || m_ModelType == ModelType.eModelTypeProtractor || m_ModelType == ModelType.eModelTypeScrew || m_ModelType == ModelType.eModelTypeComment || m_ModelType == ModelType.eModelTypePolygon || m_ModelMulti)
			{
				Locate = 1;
			}
			else if (m_ChangeRotationPosition && IsDrawMovePositionCube(camera))
			{
				for (int j = 0; j < 3; j++)
				{
					// Called at each position just before drawing there, so any camera-based
					// sizing matches that point.
					SetCameraFixedSize(positions[j], camera);
					DrawFreeRotPositionCube(Operation, j, positions[j], Locate);
				}
			}
			// Locate indexes positions directly, so it must be 0–2.
			SetCameraFixedSize(positions[Locate], camera);
			DrawFreeRot(Operation, positions[Locate], multi, camera, shift_key);
		}

		public void DrawFreeRot(ModelDrawOperation Operation, Vector3 pos, bool multi, _2xCamera camera, bool shift_key)
		{
			Color4 red = new Color4(0.2f, 1f, 0.2f, 0.7f);
			Color4 blue = new Color4(0.2f, 0.2f, 1f, 0.7f);
			Color4 red2 = new Color4(1f, 0.2f, 0.2f, 0.7f);
			Color4 ringColor = new Color4(0.8f, 0.8f, 1f, 0.1f);
			Color4 hotAmbient = new Color4(0.8f, 0.8f, 0.8f, 0.7f);
			Color4 selectedColor = new Color4(0.8f, 0.8f, 1f, 0.5f);
			Color4 ambientColor = new Color4(m_Ambient, m_Ambient, m_Ambient, 1f);
			new Color4(m_Specular, m_Specular, m_Specular, 1f);
			Matrix4 manipulatorMatrix = default(Matrix4);
			GL.PushMatrix();
			GL.Translate(pos.X, pos.Y, pos.Z);
			GL.Scale(m_Size.X, m_Size.Y, m_Size.Z);
			Vector3 resetButtonLocation = new Vector3(0f, 0f, 0f);
			// With the default m_Size of 0.4 this offset is 0.4·0.4·1.2 = 0.192 on X and Y before
			// the camera rotation.
			resetButtonLocation.Y = 0.4f * m_Size.Y * 1.2f;
			resetButtonLocation.X = 0.4f * m_Size.X * 1.2f;
			// The offset is turned by the camera pitch (phai, about −X) and then yaw (theta, about
			// Y), so the stored button position follows the view like the billboard drawn below.
			Matrix4 cameraMatrix = Matrix4.CreateFromQuaternion(Quaternion.FromAxisAngle(new Vector3(-1f, 0f, 0f), (float)(camera.phai * Math.PI / 180.0)));
			resetButtonLocation = Vector3.TransformPosition(resetButtonLocation, cameraMatrix);
			cameraMatrix = Matrix4.CreateFromQuaternion(Quaternion.FromAxisAngle(new Vector3(0f, 1f, 0f), (float)(camera.theta * Math.PI / 180.0)));
			resetButtonLocation = Vector3.TransformPosition(resetButtonLocation, cameraMatrix);
			resetButtonLocation += pos;
			m_DrawLocation[12] = resetButtonLocation;
			// The reset button hides during shift, multi-selection, or while any ring, arrow or
			// axis cube (1–9) is hot.
			if (m_ResetRotation && !shift_key && !multi && (m_HotIndex < 1 || m_HotIndex > 9))
			{
				GL.PushMatrix();
				Color4 blt = new Color4(1f, 1f, 1f, 0.5f);
				Color4 rdf = new Color4(1f, 0.5f, 0f, 0.5f);
				float hotAlpha = 0.8f;
				// Undoing nothing else, these two rotations turn the textured board to face the
				// camera before it is pushed out to the corner.
				GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
				GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
				GL.Translate(0.8f, 0.8f, 0f);
				if (m_HotIndex == 13)
				{
					// The board only grows while an animation step is running; at step 0 it keeps
					// its normal size.
					if (m_ButtonAnimationIndex != 0)
					{
						float scale = 1f + 0.3f * (float)m_ButtonAnimationIndex / (float)m_ButtonAnimationLastIndex;
						GL.Scale(scale, scale, scale);
					}
					blt.A = hotAlpha;
					rdf.A = hotAlpha;
				}
				if (Operation == ModelDrawOperation.eOperationSelect)
				{
					GL.PushName(13);
				}
				m_Primitive.DrawModelTextureBoard(0.25f, 0.25f, m_TextureID[0], blt, rdf);
				if (Operation == ModelDrawOperation.eOperationSelect)
				{
					GL.PopName();
				}
				GL.PopMatrix();
			}
			// From here everything is in the manipulator's rotated frame, so rings and handles
			// turn with m_QuatManipulator.
			manipulatorMatrix = Matrix4.Rotate(m_QuatManipulator);
			GL.MultMatrix(ref manipulatorMatrix);
			Color4 greenColor = new Color4(0.2f, 1f, 0.2f, 0.7f);
			Color4 blueColor = new Color4(0.2f, 0.2f, 1f, 0.7f);
			Color4 redColor = new Color4(1f, 0.2f, 0.2f, 0.7f);
			Vector3 center = new Vector3(0f, 0f, 0f);
			manipulatorMatrix = Matrix4.CreateFromQuaternion(m_QuatManipulator);
			center = Vector3.TransformPosition(center, manipulatorMatrix);
			center += pos;
			// The centre is stored before the rings are drawn, and DrawLocation returns it for
			// indices 1–6.
			m_DrawLocation[0] = center;
			// The six passes are ring halves: 0/3 are red, 1/4 green and 2/5 blue. Each pair is
			// hot for the two indices of its axis (1/4, 2/5, 3/6), so a hot ring lights both
			// halves.
			for (int i = 0; i < 6; i++)
			{
				GL.PushMatrix();
				bool isHot = false;
				switch (i)
				{
				case 0:
					GL.Rotate(90f, 1f, 0f, 0f);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, redColor);
					if (m_HotIndex == 1 || m_HotIndex == 4)
					{
						isHot = true;
					}
					break;
				case 1:
					GL.Rotate(90f, 0f, 1f, 0f);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, greenColor);
					if (m_HotIndex == 2 || m_HotIndex == 5)
					{
						isHot = true;
					}
					break;
				case 2:
					GL.Rotate(-90f, 0f, 0f, 1f);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, blueColor);
					if (m_HotIndex == 3 || m_HotIndex == 6)
					{
						isHot = true;
					}
					break;
				case 3:
					GL.Rotate(-90f, 1f, 0f, 0f);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, redColor);
					if (m_HotIndex == 1 || m_HotIndex == 4)
					{
						isHot = true;
					}
					break;
				case 4:
					GL.Rotate(180f, 1f, 0f, 0f);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, greenColor);
					if (m_HotIndex == 2 || m_HotIndex == 5)
					{
						isHot = true;
					}
					break;
				case 5:
					GL.Rotate(90f, 0f, 0f, 1f);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, blueColor);
					if (m_HotIndex == 3 || m_HotIndex == 6)
					{
						isHot = true;
					}
					break;
				}
				if (isHot)
				{
					if (m_RotationHandle)
					{
						GL.Material(MaterialFace.Front, MaterialParameter.Ambient, hotAmbient);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, ringColor);
						if (Operation == ModelDrawOperation.eOperationSelect)
						{
							// In select mode the pick record gets the ring half (i+1) with the
							// dial number under it, so one hit yields both the ring and the dial.
							GL.PushName(i + 1);
						}
						for (int j = 1; j <= 3; j++)
						{
							GL.PushName(j);
							if (m_SubIndex == j)
							{
								GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, selectedColor);
							}
							else
							{
								GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, ringColor);
							}
							// The three dials sit at radii 0.5, 0.6 and 0.7 with 72, 72 and 360
							// segments, so the outer dial gives the finest steps.
							if (j == 1)
							{
								m_Primitive.DrawProtoractorCircle(0.5f, 0.1f, 72, 3, 0);
							}
							if (j == 2)
							{
								m_Primitive.DrawProtoractorCircle(0.6f, 0.1f, 72, 1, 3);
							}
							if (j == 3)
							{
								m_Primitive.DrawProtoractorCircle(0.70000005f, 0.1f, 360, 1, 5);
							}
							GL.PopName();
						}
						if (Operation == ModelDrawOperation.eOperationSelect)
						{
							GL.PopName();
						}
					}
				}
				else if (m_RotationHandle || m_HotIndex == 7 || m_HotIndex == 8 || m_HotIndex == 9)
				{
					GL.Material(MaterialFace.Front, MaterialParameter.Ambient, ambientColor);
					bool isClosed = false;
					// A non-hot axis gets its gradation circle only on passes 0–2, once per axis.
					// It is skipped while another axis cube is hot. It is drawn open when a ring
					// of another axis is hot.
					if (i == 0 && m_HotIndex != 8 && m_HotIndex != 9)
					{
						GL.Rotate(45f, 0f, 1f, 0f);
						isClosed = m_HotIndex != 2 && m_HotIndex != 3 && m_HotIndex != 5 && m_HotIndex != 6;
						m_Primitive.DrawGradationCircle(0.6f, 72, isClosed);
					}
					if (i == 1 && m_HotIndex != 7 && m_HotIndex != 9)
					{
						GL.Rotate(-135f, 0f, 1f, 0f);
						isClosed = m_HotIndex != 1 && m_HotIndex != 3 && m_HotIndex != 4 && m_HotIndex != 6;
						m_Primitive.DrawGradationCircle(0.6f, 72, isClosed);
					}
					if (i == 2 && m_HotIndex != 7 && m_HotIndex != 8)
					{
						GL.Rotate(-135f, 0f, 1f, 0f);
						isClosed = m_HotIndex != 1 && m_HotIndex != 2 && m_HotIndex != 4 && m_HotIndex != 5;
						m_Primitive.DrawGradationCircle(0.6f, 72, isClosed);
					}
				}
				// The matrix is popped and pushed again, so the arrow section starts from the
				// manipulator frame rather than the ring rotation above.
				GL.PopMatrix();
				GL.PushMatrix();
				if (i < 3)
				{
					bool drawArrow = true;
					switch (i)
					{
					case 0:
						// The idle arrow is hidden while another axis's ring or cube is hot, so
						// only the active axis keeps its arrows.
						if (m_HotIndex == 8 || m_HotIndex == 9 || m_HotIndex == 2 || m_HotIndex == 3 || m_HotIndex == 5 || m_HotIndex == 6)
						{
							drawArrow = false;
						}
						GL.Rotate(90f, 1f, 0f, 0f);
						GL.Rotate(45f, 0f, 1f, 0f);
						// While this axis's cube or ring is hot, the paired Arrow2 shapes replace
						// the pickable arrows. They are drawn without a name, so they cannot be
						// picked.
						if (m_HotIndex == 7 || m_HotIndex == 1 || m_HotIndex == 4)
						{
							drawArrow = false;
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, redColor);
							m_Primitive.DrawModelRotArrow2(0.6f, close: true);
							GL.Rotate(180f, 1f, 0f, 0f);
							m_Primitive.DrawModelRotArrow2(0.6f, false);
						}
						else
						{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, redColor);
						}
						break;
					case 1:
						if (m_HotIndex == 7 || m_HotIndex == 9 || m_HotIndex == 1 || m_HotIndex == 3 || m_HotIndex == 4 || m_HotIndex == 6)
						{
							drawArrow = false;
						}
						GL.Rotate(-90f, 0f, 1f, 0f);
						GL.Rotate(45f, 0f, 1f, 0f);
						if (m_HotIndex == 8 || m_HotIndex == 2 || m_HotIndex == 5)
						{
							drawArrow = false;
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, greenColor);
							m_Primitive.DrawModelRotArrow2(0.6f, close: true);
							GL.Rotate(180f, 1f, 0f, 0f);
							m_Primitive.DrawModelRotArrow2(0.6f, false);
						}
						else
						{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, greenColor);
						}
						break;
					case 2:
						if (m_HotIndex == 7 || m_HotIndex == 8 || m_HotIndex == 1 || m_HotIndex == 2 || m_HotIndex == 4 || m_HotIndex == 5)
						{
							drawArrow = false;
						}
						GL.Rotate(90f, 0f, 0f, 1f);
						GL.Rotate(-45f, 0f, 1f, 0f);
						if (m_HotIndex == 9 || m_HotIndex == 3 || m_HotIndex == 6)
						{
							drawArrow = false;
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, blueColor);
							m_Primitive.DrawModelRotArrow2(0.6f, false);
							GL.Rotate(180f, 1f, 0f, 0f);
							m_Primitive.DrawModelRotArrow2(0.6f, close: true);
						}
						else
						{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, blueColor);
						}
						break;
					}
					// Pickable arrows carry names 1–3, the same as the first half of their axis's
					// ring.
					if (drawArrow && m_RotationHandle)
					{
						if (Operation == ModelDrawOperation.eOperationSelect)
						{
							GL.PushName(i + 1);
						}
						m_Primitive.DrawModelRotArrow(0.6f);
						GL.Rotate(180f, 1f, 0f, 0f);
						m_Primitive.DrawModelRotArrow(0.6f);
						if (Operation == ModelDrawOperation.eOperationSelect)
						{
							GL.PopName();
						}
					}
				}
				GL.PopMatrix();
			}
			// The axis lines and handle cubes show only when no ring or arrow (1–6) is hot.
			if (m_HotIndex < 0 || m_HotIndex > 6)
			{
				GL.LineWidth(1f);
				// Lighting is turned off so the per-vertex colours apply. The alpha fades from 0.8
				// at the centre to 0.1 at the tip. Lighting is turned back on afterwards for the
				// cubes.
				GL.Disable(EnableCap.Lighting);
				GL.Begin(PrimitiveType.Lines);
				GL.Color4(0.4f, 0.4f, 0.4f, 0.8f);
				GL.Vertex3(new Vector3(0f, 0f, 0f));
				GL.Color4(0.4f, 0.4f, 0.4f, 0.1f);
				GL.Vertex3(new Vector3(0.77500004f, 0f, 0f));
				GL.Color4(0.4f, 0.4f, 0.4f, 0.8f);
				GL.Vertex3(new Vector3(0f, 0f, 0f));
				GL.Color4(0.4f, 0.4f, 0.4f, 0.1f);
				GL.Vertex3(new Vector3(0f, 0.77500004f, 0f));
				GL.Color4(0.4f, 0.4f, 0.4f, 0.8f);
				GL.Vertex3(new Vector3(0f, 0f, 0f));
				GL.Color4(0.4f, 0.4f, 0.4f, 0.1f);
				GL.Vertex3(new Vector3(0f, 0f, 0.77500004f));
				GL.End();
				GL.Enable(EnableCap.Lighting);
				for (int j = 0; j < 3; j++)
				{
					Vector3 handleLocation = Vector3.Zero;
					switch (j)
					{
					case 0:
						// 0.4·m_Size.X·2 equals the 0.8 translate below once scaled by m_Size.
						// With m_Size.X = 0.4 that is 0.32, so the stored point matches the drawn
						// cube.
						handleLocation.Z = 0.4f * m_Size.X * 2f;
						break;
					case 1:
						handleLocation.Y = 0.4f * m_Size.X * 2f;
						break;
					case 2:
						handleLocation.X = 0.4f * m_Size.X * 2f;
						break;
					}
					Matrix4.CreateFromQuaternion(m_QuatManipulator);
					// This uses the manipulator rotation built for the centre, so the handle
					// points turn with the gizmo.
					handleLocation = Vector3.TransformPosition(handleLocation, manipulatorMatrix);
					handleLocation += pos;
					// The Z, Y and X handles land in slots 6, 7 and 8, while their pick names
					// below are 7, 8 and 9.
					m_DrawLocation[7 + j - 1] = handleLocation;
					GL.PushMatrix();
					switch (j)
					{
					case 0:
						GL.Translate(0.0, 0.0, 0.800000011920929);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, redColor);
						break;
					case 1:
						GL.Translate(0.0, 0.800000011920929, 0.0);
						GL.Rotate(-90f, 1f, 0f, 0f);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, greenColor);
						break;
					case 2:
						GL.Translate(0.800000011920929, 0.0, 0.0);
						GL.Rotate(90f, 0f, 1f, 0f);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, blueColor);
						break;
					}
					// Handle j is hot at index j+7: 7 is the red Z cube, 8 the green Y cube and 9
					// the blue X cube.
					if (m_HotIndex == j + 7)
					{
						GL.Material(MaterialFace.Front, MaterialParameter.Ambient, hotAmbient);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, selectedColor);
					}
					else
					{
						GL.Material(MaterialFace.Front, MaterialParameter.Ambient, ambientColor);
					}
					if (Operation == ModelDrawOperation.eOperationSelect)
					{
						GL.PushName(j + 7);
					}
					m_Primitive.DrawModelCubeEdge(0.1f);
					if (Operation == ModelDrawOperation.eOperationSelect)
					{
						GL.PopName();
					}
					GL.PopMatrix();
				}
			}
			GL.PopMatrix();
		}

		public void DrawFreeRotPositionCube(ModelDrawOperation Operation, int index, Vector3 pos, int Locate)
		{
			// During selection the current pivot's cube is left out, so only the other two can be
			// picked as a new pivot.
			if (index != Locate || Operation != ModelDrawOperation.eOperationSelect)
			{
				Color4 cubeColor = new Color4(0.2f, 0.2f, 1f, 0.8f);
				Color4 hotColor = new Color4(0.8f, 0.8f, 1f, 0.6f);
				Color4 hotAmbient = new Color4(0.8f, 0.8f, 0.8f, 1f);
				int hotIndex = m_HotIndex;
				Color4 ambientColor = new Color4(m_Ambient, m_Ambient, m_Ambient, 1f);
				new Color4(m_Specular, m_Specular, m_Specular, 1f);
				Matrix4 rotation = default(Matrix4);
				GL.PushMatrix();
				GL.Translate(pos.X, pos.Y, pos.Z);
				rotation = Matrix4.CreateFromQuaternion(m_QuatManipulator);
				GL.MultMatrix(ref rotation);
				// The cube is a quarter of the gizmo size and is turned by the manipulator
				// rotation, like the handles.
				GL.Scale(m_Size.X * 0.25, m_Size.Y * 0.25, m_Size.Z * 0.25);
				GL.PushMatrix();
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, cubeColor);
				// The active pivot is always shown highlighted, just like a hovered one.
				if (hotIndex == index + 10 || index == Locate)
				{
					GL.Material(MaterialFace.Front, MaterialParameter.Ambient, hotAmbient);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, hotColor);
				}
				else
				{
					GL.Material(MaterialFace.Front, MaterialParameter.Ambient, ambientColor);
				}
				if (Operation == ModelDrawOperation.eOperationSelect)
				{
					// Pick names 10–12 map to pivot candidates 0–2 and match the relocation hint.
					GL.PushName(index + 10);
				}
				m_Primitive.DrawModelCube();
				if (Operation == ModelDrawOperation.eOperationSelect)
				{
					GL.PopName();
				}
				GL.PopMatrix();
				GL.PopMatrix();
			}
		}
	}
}
