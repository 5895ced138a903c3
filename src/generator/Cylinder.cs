/*
 * Builds a WPF 3D model of a cylinder by loading mesh content from a XAML file and placing it with
 * a radius, a height, three rotation angles and a center position. updateCylinder reads
 * "cylinder.xaml" from the current working directory, copies each nested visual's content into a
 * new group, and sets one composed transform on that group. As with Box, the public fields must be
 * set before updateCylinder is called, and the model field is replaced on every call.
 */
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace generator
{
    class Cylinder
    {
        public string name = "unnamed_cylinder";
        /// <summary>
        /// Used as the scale factor on both X and Y, so the loaded mesh is stretched evenly across
        /// those two axes.
        /// </summary>
        public float radius = 0;
        /// <summary>
        /// Used as the scale factor on Z.
        /// </summary>
        public float height = 0;
        public List<float> centerPosition = new List<float>();
        public List<float> eulerAngles = new List<float>();
        public Model3DGroup model = new Model3DGroup();

        /// <summary>
        /// Seeds both lists with three zeros so updateCylinder can index them safely.
        /// </summary>
        public Cylinder()
        {
            centerPosition.Add(0);
            centerPosition.Add(0);
            centerPosition.Add(0);
            eulerAngles.Add(0);
            eulerAngles.Add(0);
            eulerAngles.Add(0);
        }

        /// <summary>
        /// Opens the file with FileMode.Open, so a missing cylinder.xaml throws instead of
        /// producing an empty model.
        /// </summary>
        public void updateCylinder()
        {
            Model3DGroup model = new Model3DGroup();

            Viewport3D myViewport3D;
            // The file's root must be a Viewport3D, or the cast below throws.
            using (FileStream fs = new FileStream("cylinder.xaml", FileMode.Open))
            {
                // Parse the XAML to find the ModelVisual3D.
                myViewport3D = (Viewport3D)XamlReader.Load(fs);
            }
            // Only the first child of the viewport is read, and it must be a ModelVisual3D.
            var myModelVisual3D = (ModelVisual3D)myViewport3D.Children[0];

            // The foreach casts every nested child to ModelVisual3D, so a child of any other type
            // throws an InvalidCastException.
            foreach (ModelVisual3D myItem in myModelVisual3D.Children)
            {
                model.Children.Add(myItem.Content);
            }

            // Clears the loaded viewport's children once their content has been copied into the
            // new group.
            myViewport3D.Children.Clear();

            //Add Materials
            System.Windows.Media.Color color1 = new System.Windows.Media.Color();
            color1.A = 50;
            color1.R = 0;
            color1.G = 100;
            color1.B = 200;

            System.Windows.Media.Color color2 = new System.Windows.Media.Color();
            color2.A = 50;
            color2.R = 0;
            color2.G = 100;
            color2.B = 200;

            DiffuseMaterial material1 = new DiffuseMaterial(new SolidColorBrush(color1));
            DiffuseMaterial material2 = new DiffuseMaterial(new SolidColorBrush(color2));
            //End materials

            //Add Transformations
            Transform3DGroup transformations = new Transform3DGroup();

            // Scaling by radius on X and Y and by height on Z is applied before the rotations, so
            // these sizes follow the mesh's own axes.
            ScaleTransform3D st = new ScaleTransform3D();
            st.ScaleX = radius;
            st.ScaleY = radius;
            st.ScaleZ = height;
            transformations.Children.Add(st);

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

            TranslateTransform3D tt = new TranslateTransform3D();
            tt.OffsetX = centerPosition[0];
            tt.OffsetY = centerPosition[1];
            tt.OffsetZ = centerPosition[2];
            transformations.Children.Add(tt);

            // The transform is set on the group as a whole, so every piece of loaded content moves
            // together.
            model.Transform = transformations;
            //End of transformations

            this.model = model;
        }
    }
}
