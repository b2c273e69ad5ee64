/*
 * Renders a screw object with immediate-mode OpenGL in every pass except the shadow pass. Draw
 * applies the object's translation and quaternion rotation and picks a colour from its selected
 * and hot state. In the picking pass it draws only the face-select geometry under its tag name;
 * otherwise it draws highlighted edges. It then sets the vertical extents shared with the layout
 * routines, builds the text display lists and hands off to the routine for the current screw
 * layout. DrawScrewLayout1 draws the centre axis, the footprint outline, the width and depth
 * dimensions with arrows and text, the hole circle and the turned screw body.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
	public partial class _2xScrew : _2xObject
	{
		public override void Draw(ModelDrawMode DrawMode, ModelDrawOperation eDrawOperation, _2xCamera camera, bool OmitMode, OpenTK.Graphics.Color4 LayerColor = default(OpenTK.Graphics.Color4), bool PaintModeFlg = false)
		{
			// The shadow pass draws nothing for a screw.
			if (DrawMode != ModelDrawMode.eDrawShadow)
			{
				// The pushed matrix holds the object transform for everything below and is popped
				// just before returning. The rotation matrix is reused later to orient the
				// dimension-visibility test.
				GL.PushMatrix();
				GL.Translate(this.VirtualLocation);
				Matrix4 matrix = Matrix4.CreateFromQuaternion(this.m_Quaternion);
				GL.MultMatrix(ref matrix);
				// Selected takes precedence over hot: red, then blue, otherwise near-black.
				if (this.m_Selected)
				{
					GL.Color3(1f, 0.1f, 0.1f);
				}
				else if (this.m_Hot)
				{
					GL.Color3(0.1f, 0.1f, 1f);
				}
				else
				{
					GL.Color3(0.1f, 0.1f, 0.1f);
				}
				if (eDrawOperation == ModelDrawOperation.eOperationSelect)
				{
					// During picking the tag ID is on the name stack while the face-select
					// geometry is drawn, so hit records identify this screw.
					GL.PushName(this.m_TagID);
					this.DrawFaceSelect();
					GL.PopName();
				}
				else
				{
					GL.Disable(EnableCap.Lighting);
					if (this.m_Selected || this.m_Hot)
					{
						// Outline mode keeps the current line width. Hot gets width 2 even when
						// also selected, and selected-only gets 1.5.
						if (DrawMode != ModelDrawMode.eDrawOutLine)
						{
							if (this.m_Hot)
							{
								GL.LineWidth(2f);
							}
							else
							{
								GL.LineWidth(1.5f);
							}
						}
						this.DrawEdge(true, ref this.m_Vertex, this.m_FaceInfo);
					}
				}
				// Dimensions and the screw body are skipped while picking, so hits come only from
				// the face-select geometry.
				if (eDrawOperation != ModelDrawOperation.eOperationSelect)
				{
					// Example: a screw length of 10 gives Ymin -15, Ymax 15, YminMove -5 and
					// YmaxMove 15. Yposition lifts the body 0.00025 above the screw position.
					this.m_Ymin = -(this.m_ScrewLength * 1.5f);
					this.m_Ymax = this.m_ScrewLength * 1.5f;
					this.m_YminMove = -this.m_ScrewLength * 0.5f;
					this.m_YmaxMove = this.m_ScrewLength * 1.5f;
					this.m_Yposition = this.m_ScrewPosition + 0.00025f;
					bool drawDim = true;
					// Selected or hot screws always show dimensions. Other screws in a normal draw
					// show them only when Object2DFaceView accepts the rotated local Y axis for
					// this camera.
					if (!this.m_Selected && !this.m_Hot && eDrawOperation == ModelDrawOperation.eOperationDraw)
					{
						// The matrix holds only the quaternion rotation, so this yields the
						// object's up axis in world space.
						Vector3 normal = Vector3.TransformPosition(Vector3.UnitY, matrix);
						drawDim = this.Object2DFaceView(normal, camera);
					}
					// The text display lists are built before dispatch because the layout routines
					// call them.
					this.CreateTextDisplayList();
					// A layout value matching none of these branches draws no dimensions or body,
					// but the matrix is still popped.
					if (this.m_ScrewLayout == ScrewLayout.eScrewLayout1)
					{
						this.DrawScrewLayout1(camera, drawDim);
					}
					else if (this.m_ScrewLayout == ScrewLayout.eScrewLayout2)
					{
						this.DrawScrewLayout2(camera, drawDim);
					}
					else if (this.m_ScrewLayout == ScrewLayout.eScrewLayout2B)
					{
						this.DrawScrewLayout2B(camera, drawDim);
					}
					else if (this.m_ScrewLayout == ScrewLayout.eScrewLayout3A)
					{
						this.DrawScrewLayout3A(camera, drawDim);
					}
					else if (this.m_ScrewLayout == ScrewLayout.eScrewLayout3B)
					{
						this.DrawScrewLayout3B(camera, drawDim);
					}
					else if (this.m_ScrewLayout == ScrewLayout.eScrewLayout4)
					{
						this.DrawScrewLayout4(camera, drawDim);
					}
					else if (this.m_ScrewLayout == ScrewLayout.eScrewLayout5)
					{
						this.DrawScrewLayout5(camera, drawDim);
					}
				}
				GL.PopMatrix();
			}
		}

		private void DrawScrewLayout1(_2xCamera camera, bool isDrawDim)
		{
			// Sizes scale with the camera-fixed size so text and arrows keep a steady screen size.
			// With a rate of 1 and a fixed size of 100, textOffset is 2, textScale 15 and
			// arrowSize 3.
			float cameraFixedSize = this.GetCameraFixedSize(this.m_Location, Vector3.Zero, camera);
			float textOffset = this.m_DimensionDrawRate * 0.02f * cameraFixedSize;
			float textScale = this.m_DimensionDrawRate * 0.15f * cameraFixedSize;
			float baseY = 0.00001f * cameraFixedSize;
			float arrowSize = this.m_DimensionDrawRate * 0.03f * cameraFixedSize;
			Vector3 size;
			// A snapped size is used whenever it has nonzero length; otherwise the object's own
			// size is used.
			if (this.m_SnapSize.Length != 0f)
			{
				size = this.m_SnapSize;
			}
			else
			{
				size = this.m_Size;
			}
			float text0Width = this.m_TextSize[0].X * textScale;
			float text0Height = this.m_TextSize[0].Y * textScale;
			float text1Width = this.m_TextSize[1].X * textScale;
			float text1Height = this.m_TextSize[1].Y * textScale;
			GL.Disable(EnableCap.Lighting);
			float right = size.X / 2f;
			float left = -size.X / 2f;
			float front = size.Z / 2f;
			float back = -size.Z / 2f;
			float centerZ = 0f;
			float centerX = 0f;
			float halfWidth = size.X / 2f;
			float halfDepth = size.Z / 2f;
			// Dimension lines sit outside the footprint, two text heights beyond its front and
			// right edges.
			float dimOffsetZ = text0Height * 2f;
			float dimOffsetX = text1Height * 2f;
			GL.Enable(EnableCap.LineStipple);
			GL.LineWidth(this.m_LineWidth);
			if (this.m_DispDimension)
			{
				GL.Color4(this.m_LineColor);
				GL.LineStipple(1, this.GetLinePattern(this.m_LinePattern1));
				GL.Begin(PrimitiveType.Lines);
				// The axis runs from Ymin to Ymax; a length of 10 gives a 30-unit line.
				GL.Vertex3(new Vector3(centerX, this.m_Ymin, centerZ));
				GL.Vertex3(new Vector3(centerX, this.m_Ymax, centerZ));
				GL.End();
				if (isDrawDim)
				{
					GL.Color4(this.m_LineColor);
					// The outline is inset by 0.0001 on each side so it lies just inside the
					// footprint.
					GL.LineStipple(1, 30583);
					GL.Begin(PrimitiveType.LineLoop);
					GL.Vertex3(new Vector3(right - 0.0001f, baseY, front - 0.0001f));
					GL.Vertex3(new Vector3(right - 0.0001f, baseY, back + 0.0001f));
					GL.Vertex3(new Vector3(left + 0.0001f, baseY, back + 0.0001f));
					GL.Vertex3(new Vector3(left + 0.0001f, baseY, front - 0.0001f));
					GL.End();
					GL.Color4(this.m_LineColor);
					GL.LineStipple(1, this.GetLinePattern(this.m_LinePattern1));
					GL.LineStipple(1, this.GetLinePattern(this.m_LinePattern1));
					GL.Begin(PrimitiveType.Lines);
					// Extension lines for the width dimension, which measures from the centre to
					// the right edge, i.e. half the width.
					GL.Vertex3(new Vector3(centerX, baseY, front + dimOffsetZ));
					GL.Vertex3(new Vector3(centerX, baseY, back));
					GL.Vertex3(new Vector3(right, baseY, front));
					GL.Vertex3(new Vector3(right, baseY, front + dimOffsetZ));
					GL.End();
					GL.Begin(PrimitiveType.Lines);
					// Extension lines for the depth dimension, which measures from the centre to
					// the front edge.
					GL.Vertex3(new Vector3(halfWidth + dimOffsetX, baseY, centerZ));
					GL.Vertex3(new Vector3(left, baseY, centerZ));
					GL.Vertex3(new Vector3(halfWidth + dimOffsetX, baseY, front));
					GL.Vertex3(new Vector3(right, baseY, front));
					GL.End();
					float textGap;
					// Billboard text needs no gap in the dimension line; flat text leaves a gap as
					// wide as the text.
					if (this.m_DimensionDrawBillboard)
					{
						textGap = 0f;
					}
					else
					{
						textGap = text0Width;
					}
					GL.LineStipple(1, this.GetLinePattern(this.m_LinePattern2));
					GL.Begin(PrimitiveType.Lines);
					// If the half-width exceeds the text width plus 12 arrow sizes, two segments
					// run inward from each end. Example: text 4, arrow 1, half-width 20, flat text
					// gives segments 0–8 and 20–12, leaving 8–12 free. Otherwise one line runs
					// outside, from 5 arrow sizes past the right end to 6 arrow sizes plus the gap
					// before the centre.
					if (halfWidth > text0Width + arrowSize * 12f)
					{
						GL.Vertex3(new Vector3(centerX, baseY, front + dimOffsetZ - text0Height / 2f));
						GL.Vertex3(new Vector3(centerX + (halfWidth - textGap) / 2f, baseY, front + dimOffsetZ - text0Height / 2f));
						GL.Vertex3(new Vector3(right, baseY, front + dimOffsetZ - text0Height / 2f));
						GL.Vertex3(new Vector3(right - (halfWidth - textGap) / 2f, baseY, front + dimOffsetZ - text0Height / 2f));
					}
					else
					{
						GL.Vertex3(new Vector3(right + arrowSize * 5f, baseY, front + dimOffsetZ - text0Height));
						GL.Vertex3(new Vector3(centerX - (textGap + arrowSize * 6f), baseY, front + dimOffsetZ - text0Height));
					}
					GL.End();
					if (this.m_DimensionDrawBillboard)
					{
						textGap = 0f;
					}
					else
					{
						textGap = text1Width;
					}
					GL.Begin(PrimitiveType.Lines);
					// The same fit test and segment layout applied to the depth dimension and its
					// text.
					if (halfDepth > text1Width + arrowSize * 12f)
					{
						GL.Vertex3(new Vector3(right + dimOffsetX - text1Height / 2f, baseY, centerZ));
						GL.Vertex3(new Vector3(right + dimOffsetX - text1Height / 2f, baseY, centerZ + (halfDepth - textGap) / 2f));
						GL.Vertex3(new Vector3(right + dimOffsetX - text1Height / 2f, baseY, front));
						GL.Vertex3(new Vector3(right + dimOffsetX - text1Height / 2f, baseY, front - (halfDepth - textGap) / 2f));
					}
					else
					{
						GL.Vertex3(new Vector3(right + dimOffsetX - text1Height, baseY, centerZ - arrowSize * 5f));
						GL.Vertex3(new Vector3(right + dimOffsetX - text1Height, baseY, front + textGap + arrowSize * 6f));
					}
					GL.End();
					// Stippling is switched off so the arrowheads are drawn solid.
					GL.Disable(EnableCap.LineStipple);
					GL.PushMatrix();
					GL.Translate(centerX, baseY, front + dimOffsetZ - text0Height / 2f);
					GL.Begin(PrimitiveType.LineStrip);
					// When the text fits, arrowheads point outward at each end. Otherwise they sit
					// outside, shifted half a text height, and point inward.
					if (halfWidth > text0Width + arrowSize * 12f)
					{
						GL.Vertex3(new Vector3(arrowSize * 4f, 0f, arrowSize));
						GL.Vertex3(new Vector3(0f, 0f, 0f));
						GL.Vertex3(new Vector3(arrowSize * 4f, 0f, -arrowSize));
					}
					else
					{
						GL.Vertex3(new Vector3(-arrowSize * 4f, 0f, arrowSize - text0Height / 2f));
						GL.Vertex3(new Vector3(0f, 0f, -text0Height / 2f));
						GL.Vertex3(new Vector3(-arrowSize * 4f, 0f, -arrowSize - text0Height / 2f));
					}
					GL.End();
					GL.PopMatrix();
					GL.PushMatrix();
					GL.Translate(right, baseY, front + dimOffsetZ - text0Height / 2f);
					GL.Begin(PrimitiveType.LineStrip);
					if (halfWidth > text0Width + arrowSize * 12f)
					{
						GL.Vertex3(new Vector3(-arrowSize * 4f, 0f, arrowSize));
						GL.Vertex3(new Vector3(0f, 0f, 0f));
						GL.Vertex3(new Vector3(-arrowSize * 4f, 0f, -arrowSize));
					}
					else
					{
						GL.Vertex3(new Vector3(arrowSize * 4f, 0f, arrowSize - text0Height / 2f));
						GL.Vertex3(new Vector3(0f, 0f, -text0Height / 2f));
						GL.Vertex3(new Vector3(arrowSize * 4f, 0f, -arrowSize - text0Height / 2f));
					}
					GL.End();
					GL.PopMatrix();
					GL.PushMatrix();
					GL.Translate(right + dimOffsetX - text1Height / 2f, baseY, centerZ);
					GL.Begin(PrimitiveType.LineStrip);
					if (halfDepth > text1Width + arrowSize * 12f)
					{
						GL.Vertex3(new Vector3(arrowSize, 0f, arrowSize * 4f));
						GL.Vertex3(new Vector3(0f, 0f, 0f));
						GL.Vertex3(new Vector3(-arrowSize, 0f, arrowSize * 4f));
					}
					else
					{
						GL.Vertex3(new Vector3(arrowSize - text1Height / 2f, 0f, -arrowSize * 4f));
						GL.Vertex3(new Vector3(-text1Height / 2f, 0f, 0f));
						GL.Vertex3(new Vector3(-arrowSize - text1Height / 2f, 0f, -arrowSize * 4f));
					}
					GL.End();
					GL.PopMatrix();
					GL.PushMatrix();
					GL.Translate(right + dimOffsetX - text1Height / 2f, baseY, front);
					GL.Begin(PrimitiveType.LineStrip);
					if (halfDepth > text1Width + arrowSize * 12f)
					{
						GL.Vertex3(new Vector3(arrowSize, 0f, -arrowSize * 4f));
						GL.Vertex3(new Vector3(0f, 0f, 0f));
						GL.Vertex3(new Vector3(-arrowSize, 0f, -arrowSize * 4f));
					}
					else
					{
						GL.Vertex3(new Vector3(arrowSize - text1Height / 2f, 0f, arrowSize * 4f));
						GL.Vertex3(new Vector3(-text1Height / 2f, 0f, 0f));
						GL.Vertex3(new Vector3(-arrowSize - text1Height / 2f, 0f, arrowSize * 4f));
					}
					GL.End();
					GL.PopMatrix();
				}
			}
			// The hole circle is drawn whether or not dimensions are shown.
			GL.Disable(EnableCap.LineStipple);
			GL.PushMatrix();
			GL.Translate(centerX, baseY, centerZ);
			this.m_Primitive.DrawCircle(this.ScrewHoleRadius);
			GL.PopMatrix();
			if (this.m_DispDimension && isDrawDim)
			{
				GL.Color4(this.m_LineColor);
				// Face culling is off while text is drawn so the glyphs show from either side.
				GL.Disable(EnableCap.CullFace);
				GL.PushMatrix();
				// Text goes in the gap when it fits; otherwise it goes beside the centre end,
				// nudged by textOffset.
				if (halfWidth > text0Width + arrowSize * 12f)
				{
					GL.Translate(right - (halfWidth - text0Width) / 2f, baseY, front + dimOffsetZ - text0Height);
				}
				else
				{
					GL.Translate(centerX - arrowSize * 5f, baseY, front + dimOffsetZ - text0Height + textOffset);
				}
				GL.Scale(textScale, textScale, textScale);
				Matrix4 inverse;
				// Flat text is turned to lie in the XZ plane along its dimension. Billboard text
				// first undoes the object rotation, then applies the camera angles so it faces the
				// viewer.
				if (!this.m_DimensionDrawBillboard)
				{
					GL.Rotate(180.0, 0.0, 1.0, 0.0);
					GL.Rotate(-90.0, 1.0, 0.0, 0.0);
				}
				else
				{
					Matrix4 rotation = Matrix4.CreateFromQuaternion(this.m_Quaternion);
					inverse = rotation.Inverted();
					GL.MultMatrix(ref inverse);
					GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
					GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
				}
				// Each character has its own display list, numbered consecutively from the
				// string's base list ID.
				for (int i = 0; i < this.m_SizeText[0].Length; i++)
				{
					GL.CallList(this.m_ListText[0] + (uint)i);
				}
				GL.PopMatrix();
				GL.PushMatrix();
				GL.Color4(this.m_LineColor);
				if (halfDepth > text1Width + arrowSize * 12f)
				{
					GL.Translate(right + dimOffsetX - text1Height, baseY, centerZ + (halfDepth - text1Width) / 2f);
				}
				else
				{
					GL.Translate(right + dimOffsetX - text1Height + textOffset, baseY, front + arrowSize * 5f);
				}
				GL.Scale(textScale, textScale, textScale);
				if (!this.m_DimensionDrawBillboard)
				{
					GL.Rotate(-90.0, 0.0, 1.0, 0.0);
					GL.Rotate(-90.0, 1.0, 0.0, 0.0);
				}
				else
				{
					Matrix4 rotation = Matrix4.CreateFromQuaternion(this.m_Quaternion);
					inverse = rotation.Inverted();
					GL.MultMatrix(ref inverse);
					GL.Rotate(camera.theta, new Vector3d(0.0, 1.0, 0.0));
					GL.Rotate(camera.phai, new Vector3d(-1.0, 0.0, 0.0));
				}
				for (int i = 0; i < this.m_SizeText[1].Length; i++)
				{
					GL.CallList(this.m_ListText[1] + (uint)i);
				}
				GL.PopMatrix();
				GL.Enable(EnableCap.CullFace);
			}
			// Lighting is turned back on so the screw body is shaded.
			GL.Enable(EnableCap.Lighting);
			GL.PushMatrix();
			GL.Translate(centerX, this.m_Yposition, centerZ);
			// The body turns as it moves along Y: each 0.001 of position rotates it −45 degrees,
			// so a position of 0.002 gives −90.
			GL.Rotate(-this.m_ScrewPosition * 45f * 1000f, 0.0, 1.0, 0.0);
			this.m_Primitive.DrawScrew(this);
			GL.PopMatrix();
		}
	}
}
