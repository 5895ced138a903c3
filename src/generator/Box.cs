/*
 * Builds a WPF 3D model of a box from plain numeric fields: a size per axis, three rotation angles
 * and a center position. Callers set the public lists, then call updateBox, which rebuilds a unit
 * cube mesh, adds a directional light, applies a semi-transparent material, and composes scale,
 * rotations and translation into one transform. The finished group replaces the model field, so
 * the field only reflects the lists as of the last updateBox call.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Windows.Media;

namespace generator
{
    /// <summary>
    /// Holds one box's parameters and the Model3DGroup generated from them; the lists are read by
    /// index 0, 1 and 2 as X, Y and Z.
    /// </summary>
    class Box
    {
        public string name = "unnamed_box";
        /// <summary>
        /// Scale factors per axis applied to a unit cube, so these are the box's edge lengths.
        /// </summary>
        public List<float> sizes = new List<float>();
        /// <summary>
        /// Offset of the box center from the origin, applied after scaling and rotation.
        /// </summary>
        public List<float> centerPosition = new List<float>();
        /// <summary>
        /// Rotation angles in degrees about the X, Y and Z axes, applied in that order.
        /// </summary>
        public List<float> eulerAngles = new List<float>();
        /// <summary>
        /// Starts as an empty group and is replaced by a new group on each updateBox call.
        /// </summary>
        public Model3DGroup model = new Model3DGroup();

        /// <summary>
        /// Seeds each list with three zeros so updateBox can index [0] to [2] without going out of
        /// range; with zero sizes the box has no extent until sizes are set.
        /// </summary>
        public Box()
        {
            centerPosition.Add(0);
            centerPosition.Add(0);
            centerPosition.Add(0);
            sizes.Add(0);
            sizes.Add(0);
            sizes.Add(0);
            eulerAngles.Add(0);
            eulerAngles.Add(0);
            eulerAngles.Add(0);
        }

        /// <summary>
        /// Rebuilds the whole model from scratch rather than editing the existing one, so repeated
        /// calls never accumulate lights or geometry.
        /// </summary>
        public void updateBox()
        {
            // This local shadows the field; the field is only replaced at the end, after the group
            // is complete.
            Model3DGroup model = new Model3DGroup();

            //Add Light
            GeometryModel3D boxModel = new GeometryModel3D();
            // The light sits inside the returned group, so it travels with the box into whatever
            // scene the group is added to.
            DirectionalLight myDirectionalLight = new DirectionalLight();
            myDirectionalLight.Color = Colors.White;
            myDirectionalLight.Direction = new Vector3D(-0.61, -0.5, -0.61);
            model.Children.Add(myDirectionalLight);
            //End adding light

            //Create first geometry
            MeshGeometry3D triangleMesh = new MeshGeometry3D();
            // Six copies of each normal, one per vertex of a face's two triangles, in the face
            // order +Y, -Y, +X, -X, +Z, -Z that the positions below follow.
            Vector3DCollection myNormalCollection = new Vector3DCollection();

            Vector3D n1 = new Vector3D(0.0, 1.0, 0.0);
            for (int n = 0; n < 6; n++)
                myNormalCollection.Add(n1);

            Vector3D n2 = new Vector3D(0.0, -1.0, 0.0);
            for (int n = 0; n < 6; n++)
                myNormalCollection.Add(n2);

            Vector3D n3 = new Vector3D(1.0, 0.0, 0.0);
            for (int n = 0; n < 6; n++)
                myNormalCollection.Add(n3);

            Vector3D n4 = new Vector3D(-1.0, 0.0, 0.0);
            for (int n = 0; n < 6; n++)
                myNormalCollection.Add(n4);

            Vector3D n5 = new Vector3D(0.0, 0.0, 1.0);
            for (int n = 0; n < 6; n++)
                myNormalCollection.Add(n5);

            Vector3D n6 = new Vector3D(0.0, 0.0, -1.0);
            for (int n = 0; n < 6; n++)
                myNormalCollection.Add(n6);

            triangleMesh.Normals = myNormalCollection;

            // Corners of a cube of edge 1 centered on the origin, so each coordinate is plus or
            // minus 0.5; vertices are not shared because each face needs its own normals.
            Point3DCollection boxPoints = new Point3DCollection();
            float x = 1;
            boxPoints.Add(new Point3D(-x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, -x / 2));

            boxPoints.Add(new Point3D(x / 2, -x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, -x / 2, -x / 2));

            boxPoints.Add(new Point3D(x / 2, -x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, -x / 2, -x / 2));

            boxPoints.Add(new Point3D(-x / 2, -x / 2, -x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, -x / 2));

            boxPoints.Add(new Point3D(-x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, -x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, x / 2));

            triangleMesh.Positions = boxPoints;

            // The -Z face is added to the same collection after the first assignment, bringing it
            // to 36 points, one for each normal and texture coordinate.
            boxPoints.Add(new Point3D(-x / 2, -x / 2, -x / 2));
            boxPoints.Add(new Point3D(-x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, x / 2, -x / 2));
            boxPoints.Add(new Point3D(x / 2, -x / 2, -x / 2));
            boxPoints.Add(new Point3D(-x / 2, -x / 2, -x / 2));

            triangleMesh.Positions = boxPoints;

            // Each face maps its two triangles onto the full 0 to 1 texture square, giving 36
            // coordinates that line up with the positions.
            PointCollection myTextureCollection = new PointCollection();

            for (int n = 0; n < 6; n++)
            {
                myTextureCollection.Add(new System.Windows.Point(0, 0));
                myTextureCollection.Add(new System.Windows.Point(1, 0));
                myTextureCollection.Add(new System.Windows.Point(1, 1));

                myTextureCollection.Add(new System.Windows.Point(1, 1));
                myTextureCollection.Add(new System.Windows.Point(0, 1));
                myTextureCollection.Add(new System.Windows.Point(0, 0));
            }

            triangleMesh.TextureCoordinates = myTextureCollection;

            // Indices 0 to 35 take the positions in order, three at a time, because every triangle
            // already has its own vertices.
            Int32Collection myTriangleIndicesCollection = new Int32Collection();

            for (int n = 0; n < 36; n++)
                myTriangleIndicesCollection.Add(n);

            triangleMesh.TriangleIndices = myTriangleIndicesCollection;

            boxModel.Geometry = triangleMesh;
            //End of first geometry composition

            //Add Materials
            System.Windows.Media.Color color1 = new System.Windows.Media.Color();
            // Alpha 50 out of 255 makes the box mostly transparent.
            color1.A = 50;
            color1.R = 0;
            color1.G = 100;
            color1.B = 200;

            System.Windows.Media.Color color2 = new System.Windows.Media.Color();
            color2.A = 50;
            color2.R = 0;
            color2.G = 100;
            color2.B = 200;

            // Separate front and back materials keep the inner faces visible through the
            // transparent front.
            DiffuseMaterial material1 = new DiffuseMaterial(new SolidColorBrush(color1));
            DiffuseMaterial material2 = new DiffuseMaterial(new SolidColorBrush(color2));

            boxModel.Material = material1;
            boxModel.BackMaterial = material2;
            //End materials

            //Add Transformations
            Transform3DGroup transformations = new Transform3DGroup();

            // Scaling comes first so it acts along the cube's own axes; for sizes {2, 3, 4} the
            // box spans -1 to 1 in X, -1.5 to 1.5 in Y and -2 to 2 in Z.
            ScaleTransform3D st = new ScaleTransform3D();
            st.ScaleX = sizes[0];
            st.ScaleY = sizes[1];
            st.ScaleZ = sizes[2];
            transformations.Children.Add(st);

            // Transform3DGroup applies its children in the order they were added, so the box is
            // rotated about X, then Y, then Z, all around the origin before it is moved.
            RotateTransform3D rt1 = new RotateTransform3D();
            AxisAngleRotation3D axisAngleRotation1 = new AxisAngleRotation3D();
            axisAngleRotation1.Axis = new Vector3D(1, 0, 0);
            axisAngleRotation1.Angle = eulerAngles[0];
            rt1.Rotation = axisAngleRotation1;
            transformations.Children.Add(rt1);

            RotateTransform3D rt2 = new RotateTransform3D();
            AxisAngleRotation3D axisAngleRotation2 = new AxisAngleRotation3D();
            axisAngleRotation2.Axis = new Vector3D(0, 1, 0);
            axisAngleRotation2.Angle = eulerAngles[1];
            rt2.Rotation = axisAngleRotation2;
            transformations.Children.Add(rt2);

            RotateTransform3D rt3 = new RotateTransform3D();
            AxisAngleRotation3D axisAngleRotation3 = new AxisAngleRotation3D();
            axisAngleRotation3.Axis = new Vector3D(0, 0, 1);
            axisAngleRotation3.Angle = eulerAngles[2];
            rt3.Rotation = axisAngleRotation3;
            transformations.Children.Add(rt3);

            // Translation is added last so the box rotates in place and is then placed with its
            // center at centerPosition.
            TranslateTransform3D tt = new TranslateTransform3D();
            tt.OffsetX = centerPosition[0];
            tt.OffsetY = centerPosition[1];
            tt.OffsetZ = centerPosition[2];
            transformations.Children.Add(tt);

            boxModel.Transform = transformations;
            //End of transformations

            model.Children.Add(boxModel);

            // Assigns the new group to the field, dropping the previous model.
            this.model = model;
        }
    }
}
