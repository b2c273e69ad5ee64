/*
 * Checks the core model work: boolean processing of boards through Net3dBool, copying and
 * rescaling processed parts, XML save and load of scene lists under a comma culture, shared
 * picture payloads, undo and redo, mesh surface area, mesh file loading and vertex normals.
 * Processing builds face copies of both parts, converts them to solids in the frame of a copy of
 * the first, runs the chosen operation and rebuilds the result as an _2xBoolean on that same base
 * model.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Net3dBool;
using OpenTK;
using Xunit;

namespace caDiy3D.Tests
{
    public class ModelCoreTests
    {
        private static _2xBoard Board(float x, float y, float z, Vector3 location)
        {
            _2xBoard board = new _2xBoard();
            board.Size = new Vector3(x, y, z);
            board.Location = location;
            // SetOBB runs after size and location are set so the bounds are built from them.
            board.SetOBB();
            return board;
        }

        // The processing path of the main window: a face copy of each part, Net3dBool, then _2xBoolean.
        private static _2xBoolean Process(_2xObject a, _2xObject b, string mode)
        {
            _2xObject faceA = new _2xObject(a);
            faceA.SetOutlineFaceInfo();
            return ProcessFace(faceA, b, mode);
        }

        private static _2xBoolean ProcessFace(_2xObject faceA, _2xObject b, string mode)
        {
            _2xObject faceB = new _2xObject(b);
            faceB.SetOutlineFaceInfo();
            // baseModel copies the first face part; the second solid is converted relative to it
            // and the result is rebuilt on it.
            _2xObject baseModel = new _2xObject(faceA);
            Solid solidA = baseModel.ConvertCadiyToNet3dBoolSolid();
            Solid solidB = faceB.ConvertCadiyToNet3dBoolSolid(baseModel);
            BooleanModeller bm = new BooleanModeller(solidA, solidB);
            // Any mode string other than Union or Difference gives the intersection.
            Solid result = mode == "Union" ? bm.getUnion() : mode == "Difference" ? bm.getDifference() : bm.getIntersection();
            _2xBoolean model = new _2xBoolean(baseModel);
            model.ConvertNet3dBoolSolidToCadiy(result);
            return model;
        }

        [Theory]
        [InlineData("Union", 0.3f)]
        [InlineData("Difference", 0.1f)]
        [InlineData("Intersection", 0.1f)]
        public void BooleanOfTwoOverlappingBoardsHasTheExpectedExtent(string mode, float expectedX)
        {
            // two 0.2 boards overlapping by 0.1 along X
            _2xBoard a = Board(0.2f, 0.02f, 0.1f, Vector3.Zero);
            // With each board centred on Location, a covers -0.1..0.1 and b 0..0.2: the union is
            // 0.3 wide, the difference -0.1..0 and the intersection 0..0.1 each 0.1; Z stays 0.1.
            _2xBoard b = Board(0.2f, 0.02f, 0.1f, new Vector3(0.1f, 0, 0));

            _2xBoolean result = Process(a, b, mode);

            Assert.NotEmpty(result.MeshFaceInfo);
            Assert.Equal(expectedX, result.Size.X, 3);
            Assert.Equal(0.1f, result.Size.Z, 3);
        }

        [Fact]
        public void SecondDifferenceCutsTheProcessedPart()
        {
            _2xBoolean first = Process(Board(0.2f, 0.02f, 0.1f, Vector3.Zero), Board(0.2f, 0.02f, 0.1f, new Vector3(0.1f, 0, 0)), "Difference");

            // GetFaceModel: a processed part goes in as its stored mesh
            _2xObject face = new _2xObject(first);
            face.SetPolygonFaceInfo(first.MeshVertex.ToList(), first.MeshFaceInfo);
            // The first difference leaves -0.1..0; a 0.1 board at -0.1 covers -0.15..-0.05, so
            // cutting it away leaves -0.05..0, 0.05 wide.
            _2xBoolean second = ProcessFace(face, Board(0.1f, 0.02f, 0.1f, new Vector3(-0.1f, 0, 0)), "Difference");

            Assert.Equal(0.05f, second.Size.X, 3);
        }

        [Fact]
        public void RescalingACopyOfAProcessedPartLeavesTheSourceAlone()
        {
            _2xBoolean source = Process(Board(0.2f, 0.02f, 0.1f, Vector3.Zero), Board(0.2f, 0.02f, 0.1f, new Vector3(0.1f, 0, 0)), "Union");
            Vector3 before = source.MeshFaceInfo[0].FaceNormalize;

            _2xBoolean copy = new _2xBoolean(source);
            // The source's first face normal must stay as it was, which holds only if the copy
            // does not share face data with the source, and the copy's normal stays unit length.
            copy.ModelScaleAxisChange(1, 0);

            Assert.Equal(before, source.MeshFaceInfo[0].FaceNormalize);
            Assert.Equal(1f, copy.MeshFaceInfo[0].FaceNormalize.Length, 4);
        }

        [Fact]
        public void IntersectionOfApartBoardsLeavesNoFaces()
        {
            _2xBoard a = Board(0.1f, 0.02f, 0.1f, Vector3.Zero);
            _2xBoard b = Board(0.1f, 0.02f, 0.1f, new Vector3(1, 0, 0));

            _2xBoolean result = Process(a, b, "Intersection");

            // Boards 1 apart and 0.1 wide do not touch; the empty result may hold a null or an
            // empty face list.
            Assert.True(result.MeshFaceInfo == null || result.MeshFaceInfo.Count == 0);
        }

        // _2xFile cannot load under Mono (its layer list holds a WPF brush), so its lists are written on their own,
        // with the part types the file names in its XmlArrayItem attributes.
        private static T SaveAndLoad<T>(T list, params System.Type[] itemTypes)
        {
            // The extra types let the serializer write and read derived part classes held in a
            // base-typed list.
            XmlSerializer serializer = new XmlSerializer(typeof(T), itemTypes);
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, list);
            // The round trip goes through a string, so nothing touches the disk.
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void SceneSavedAndReadBackHasTheSameObjects()
        {
            _2xBoard board = Board(0.9f, 0.018f, 0.3f, new Vector3(0.1f, 0.2f, 0.3f));
            board.UniqueID = 7;
            board.CommentText = "天板";
            _2xPicture picture = new _2xPicture();
            picture.ImageMode = false;
            picture.CommentText = "DIY";
            picture.ForeColor = System.Drawing.Color.Red;
            List<_2xObject> read = SaveAndLoad(new List<_2xObject> { board, picture }, typeof(_2xBoard), typeof(_2xPicture));

            Assert.Equal(2, read.Count);
            _2xBoard b = Assert.IsType<_2xBoard>(read[0]);
            Assert.Equal(7, b.UniqueID);
            Assert.Equal("天板", b.CommentText);
            Assert.Equal(board.Size, b.Size);
            Assert.Equal(board.Location, b.Location);
            _2xPicture p = Assert.IsType<_2xPicture>(read[1]);
            Assert.False(p.ImageMode);
            Assert.Equal("DIY", p.CommentText);
            // Colours are compared by ARGB, since Color equality also weighs the colour's name and
            // known-colour state, not only its value.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), p.ForeColor.ToArgb());
        }

        [Fact]
        public void SceneSavedUnderACommaDecimalCultureReadsBackTheSame()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as decimal separator; every value below must read back equal
            // while it is the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                _2xBoard board = Board(0.9f, 0.018f, 0.3f, new Vector3(0.1f, 0.2f, 0.3f));
                // 0.6² + 0.8² = 1, so this is a unit rotation about Y.
                board.Quaternion = new Quaternion(0, 0.6f, 0, 0.8f);
                board.SetCutAngle(0, CutType.eCutPlusY, 22.5f);
                _2xCamera camera = new _2xCamera { vCenter = new Vector3d(0.5, 1.25, -2.75) };
                _2xBoolean union = Process(Board(0.2f, 0.02f, 0.1f, Vector3.Zero), Board(0.2f, 0.02f, 0.1f, new Vector3(0.1f, 0, 0)), "Union");

                _2xBoard b = Assert.IsType<_2xBoard>(Assert.Single(SaveAndLoad(new List<_2xObject> { board }, typeof(_2xBoard))));
                _2xCamera c = SaveAndLoad(camera);
                _2xBoolean u = Assert.IsType<_2xBoolean>(Assert.Single(SaveAndLoad(new List<_2xObject> { union }, typeof(_2xBoolean))));

                Assert.Equal(board.Size, b.Size);
                Assert.Equal(board.Location, b.Location);
                Assert.Equal(board.Quaternion, b.Quaternion);
                Assert.Equal(board.CutAngles, b.CutAngles);
                Assert.Equal(camera.vCenter, c.vCenter);
                Assert.Equal(union.Size, u.Size);
                Assert.Equal(union.MeshVertex, u.MeshVertex);
            }
            finally
            {
                // Restored so later tests run under the previous culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SharedPayloadsAreStoredOnceAndFoundByValue()
        {
            _2xPicture a = new _2xPicture { ImageBase64 = "iVBORw0K" };
            _2xPicture b = new _2xPicture { ImageBase64 = "iVBORw0K" };
            _2xPicture c = new _2xPicture { ImageBase64 = "R0lGOD" };
            List<_2xPictureImageInfo> list = new List<_2xPictureImageInfo> { new _2xPictureImageInfo(a) };

            // Infos from two pictures with equal payload strings compare equal, so Contains finds
            // the match by value; a different payload is not found.
            Assert.Contains(new _2xPictureImageInfo(b), list);
            Assert.DoesNotContain(new _2xPictureImageInfo(c), list);

            // The ID given to a stored payload survives the round trip along with its string.
            List<_2xPictureImageInfo> read = SaveAndLoad(new List<_2xPictureImageInfo> { new _2xPictureImageInfo(a) { ImageBase64ID = 1 } });
            Assert.Equal(1, read[0].ImageBase64ID);
            Assert.Equal("iVBORw0K", read[0].ImageBase64);
        }

        [Fact]
        public void UndoAndRedoRestoreTheScene()
        {
            _2xUndoManager undo = new _2xUndoManager();
            List<_2xObject> scene = new List<_2xObject>();
            List<_2xObject> select = new List<_2xObject>();
            undo.Push(scene, select);
            // A single snapshot leaves nothing earlier to undo to.
            Assert.False(undo.IsUndoPossible());

            _2xBoard board = Board(0.5f, 0.02f, 0.2f, Vector3.Zero);
            board.UniqueID = 3;
            scene.Add(board);
            select.Add(board);
            undo.Push(scene, select);

            // Pop goes back to the first, empty snapshot and makes a redo possible.
            undo.Pop(scene, select);
            Assert.Empty(scene);
            Assert.True(undo.IsRedoPossible());

            undo.Redo(scene, select);
            _2xObject back = Assert.Single(scene);
            Assert.Equal(3, back.UniqueID);
            Assert.Equal(new Vector3(0.5f, 0.02f, 0.2f), back.Size);
            // The restored selection holds the same instance as the restored scene, not a separate
            // copy.
            Assert.Same(back, Assert.Single(select));
            // After the one redo there is nothing left to redo.
            Assert.False(undo.IsRedoPossible());
        }

        [Fact]
        public void UndoKeepsTheReferencePartAndItsNameMarker()
        {
            _2xUndoManager undo = new _2xUndoManager();
            _2xBoard board = Board(0.5f, 0.02f, 0.2f, Vector3.Zero);
            board.GroupCriteria = true;
            board.PartsName = new _2xMarker();
            List<_2xObject> scene = new List<_2xObject> { board };
            undo.Push(scene, new List<_2xObject>());
            // Two pushes, so Pop has an earlier snapshot to restore.
            undo.Push(scene, new List<_2xObject>());

            undo.Pop(scene, new List<_2xObject>());

            _2xObject back = Assert.Single(scene);
            // Group criteria and the name marker come back with the part.
            Assert.True(back.GroupCriteria);
            Assert.NotNull(back.PartsName);
        }

        [Fact]
        public void UndoWithNothingToGoBackToLeavesTheSceneAlone()
        {
            _2xUndoManager undo = new _2xUndoManager();
            List<_2xObject> scene = new List<_2xObject> { Board(0.1f, 0.1f, 0.1f, Vector3.Zero) };
            undo.Push(scene, new List<_2xObject>());

            undo.Pop(scene, new List<_2xObject>());

            // With only one snapshot Pop leaves the scene's single part in place.
            Assert.Single(scene);
        }

        [Fact]
        public void RedoWithNothingToRedoLeavesTheSceneAlone()
        {
            _2xUndoManager undo = new _2xUndoManager();
            _2xBoard board = Board(0.1f, 0.1f, 0.1f, Vector3.Zero);
            List<_2xObject> scene = new List<_2xObject> { board };
            List<_2xObject> select = new List<_2xObject> { board };
            undo.Push(scene, select);

            undo.Redo(scene, select);

            // Redo with no undone step leaves both lists as they were.
            Assert.Single(scene);
            Assert.Single(select);
        }

        [Fact]
        public void SurfaceAreaOfAMeshPartIsThatOfItsMesh()
        {
            // a regular tetrahedron on four corners of a 1 x 1 x 1 box: four faces of edge sqrt(2)
            List<Vector3> v = new List<Vector3> { new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0.5f, -0.5f, -0.5f), new Vector3(-0.5f, 0.5f, -0.5f), new Vector3(-0.5f, -0.5f, 0.5f) };
            List<FaceInfo> faces = new List<FaceInfo>
            {
                new FaceInfo(3, new[] { 0, 1, 2 }, false, -1, new[] { 1, 1, 1 }),
                new FaceInfo(3, new[] { 0, 3, 1 }, false, -1, new[] { 1, 1, 1 }),
                new FaceInfo(3, new[] { 0, 2, 3 }, false, -1, new[] { 1, 1, 1 }),
                new FaceInfo(3, new[] { 1, 3, 2 }, false, -1, new[] { 1, 1, 1 }),
            };
            _2xBoolean model = new _2xBoolean();
            model.SetMesh(Vector3.One, v, faces);

            model.SetSurfaceArea_AABB(true, false);

            // Each face is an equilateral triangle of edge √2, area √3/4 × 2 = √3/2; four faces
            // give 2√3 ≈ 3.464.
            Assert.Equal(2 * (float)System.Math.Sqrt(3), model.SurfaceArea, 4);
        }

        [Fact]
        public void MeshFileThatIsMissingOrPointsOutsideItsVerticesIsRejected()
        {
            // A missing file loads as null rather than throwing.
            Assert.Null(_2xMeshModel.LoadItem(Path.Combine(Path.GetTempPath(), "no-such.dmesh")));

            // The face refers to vertex 5 while only 0 to 2 exist.
            MeshInfoItem item = new MeshInfoItem
            {
                MeshVertex = new List<Vector3> { Vector3.Zero, Vector3.UnitX, Vector3.UnitZ },
                MeshFaceInfo = new List<FaceInfo> { new FaceInfo(3, new[] { 0, 1, 5 }, false, -1, new[] { 1, 1, 1 }) },
            };
            string path = Path.GetTempFileName();
            using (FileStream fs = File.Create(path))
            {
                new XmlSerializer(typeof(MeshInfoItem)).Serialize(fs, item);
            }
            Assert.Null(_2xMeshModel.LoadItem(path));
            File.Delete(path);
        }

        [Fact]
        public void MeshNormalsAreSmoothOnlyAcrossGentleBends()
        {
            // a flat pair of triangles and a third one folded up by 90 degrees along x = 1
            List<Vector3> v = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 1), new Vector3(0, 0, 1), new Vector3(1, 1, 0) };
            List<FaceInfo> faces = new List<FaceInfo>
            {
                new FaceInfo(3, new[] { 0, 2, 1 }, false, -1, new[] { 1, 1, 1 }),
                new FaceInfo(3, new[] { 0, 3, 2 }, false, -1, new[] { 1, 1, 1 }),
                new FaceInfo(3, new[] { 1, 2, 4 }, false, -1, new[] { 1, 1, 1 }),
            };

            // GenNormals writes face and vertex normals into the face list in place.
            new _2xMeshModel().GenNormals(v, faces);

            // Faces 0 and 1 lie in y = 0 and face 0 is wound so its normal points along +Y; entry
            // 1 of face 0 is vertex 2, and coplanar face 1 has the same normal.
            Assert.Equal(1f, faces[0].FaceNormalize.Y, 4);
            // vertex 2 is shared by all three faces, but the folded face does not bend its normal
            Assert.Equal(faces[0].FaceNormalize, faces[0].VertexNormalize[1]);
            // Entry 1 of face 2 is vertex 2 as well; across the 90° fold it keeps the face's own
            // flat normal.
            Assert.Equal(faces[2].FaceNormalize, faces[2].VertexNormalize[1]);
        }
    }
}
