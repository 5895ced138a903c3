/*
 * Builds a sphere model by loading the mesh from sphere.xaml, then scaling it by radius, rotating
 * it about X, Y and Z in degrees and moving it to centerPosition. updateSphere must run after any
 * of these fields change. Each call replaces model with a new group rather than editing the old
 * one.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Windows.Markup;
using System.Windows.Controls;
using System.IO;
using System.Windows.Media;

namespace generator
{
    internal class Sphere
    {

        public string name = "unnamed_sphere";
        public float radius = 0;
        public List<float> centerPosition = new List<float> ();
        public List<float> eulerAngles = new List<float> ();
        public Model3DGroup model = new Model3DGroup();
 
        /// <summary>
        /// Zero seeding lets updateSphere read indices 0 to 2 of both lists.
        /// </summary>
        public Sphere() {
            centerPosition.Add(0); centerPosition.Add(0); centerPosition.Add(0);
            eulerAngles.Add(0); eulerAngles.Add(0); eulerAngles.Add(0);
        }

        public void updateSphere()
        {
            Model3DGroup tempModel = new Model3DGroup();
            Viewport3D sphereViewport;
            // The relative path is resolved against the current working directory, and a missing
            // file throws.
            using (FileStream mystream = new FileStream("sphere.xaml", FileMode.Open, FileAccess.Read))
                sphereViewport = (Viewport3D)(XamlReader.Load(mystream));
            ModelVisual3D sphereVisual = (ModelVisual3D)(sphereViewport.Children[0]);

            // Only the Content of each ModelVisual3D child is copied into the new group, and a
            // child of any other type makes the cast throw.
            foreach (ModelVisual3D item in sphereVisual.Children)
            {
                tempModel.Children.Add(item.Content);
            }
            sphereViewport.Children.Clear();

            //Create the diffuse materials
            int translucency = 50;
            System.Windows.Media.Color translucentBlue = new System.Windows.Media.Color();
            translucentBlue.A = (byte)translucency;
            translucentBlue.R = 0;
            translucentBlue.G = 100;
            translucentBlue.B = 200;

            System.Windows.Media.Color translucentBlack = new System.Windows.Media.Color();
            translucentBlack.A = (byte)translucency;
            translucentBlack.R = 0;
            translucentBlack.G = 100;
            translucentBlack.B = 200;

            DiffuseMaterial blue_material = new DiffuseMaterial(new SolidColorBrush(translucentBlue));
            DiffuseMaterial black_material = new DiffuseMaterial(new SolidColorBrush(translucentBlack));



            // Scale comes first so the mesh grows about its own origin before it is turned and
            // moved. With radius 2, zero angles and center (1, 0, 0), a mesh point at (1, 0, 0)
            // scales to (2, 0, 0) and ends at (3, 0, 0). The default radius of 0 collapses the
            // mesh to a single point.
            Transform3DGroup trans_group = new Transform3DGroup();

            //size
            ScaleTransform3D scale = new ScaleTransform3D();
            scale.ScaleX = radius;
            scale.ScaleY = radius;
            scale.ScaleZ = radius;
            trans_group.Children.Add(scale);


            //rotations
            RotateTransform3D rotX = new RotateTransform3D();
            AxisAngleRotation3D AxisAngleRotX = new AxisAngleRotation3D();
            AxisAngleRotX.Axis = new Vector3D(1, 0, 0);//x-axis
            AxisAngleRotX.Angle = eulerAngles[0];
            rotX.Rotation = AxisAngleRotX;
            trans_group.Children.Add(rotX);

            RotateTransform3D rotY = new RotateTransform3D();
            AxisAngleRotation3D AxisAngleRotY = new AxisAngleRotation3D();
            AxisAngleRotY.Axis = new Vector3D(0, 1, 0);//y-axis
            AxisAngleRotY.Angle = eulerAngles[1];
            rotY.Rotation = AxisAngleRotY;
            trans_group.Children.Add(rotY);

            RotateTransform3D rotZ = new RotateTransform3D();
            AxisAngleRotation3D AxisAngleRotZ = new AxisAngleRotation3D();
            AxisAngleRotZ.Axis = new Vector3D(0, 0, 1);//z-axis
            AxisAngleRotZ.Angle = eulerAngles[2];
            rotZ.Rotation = AxisAngleRotZ;
            trans_group.Children.Add(rotZ);



            //translation
            TranslateTransform3D trans = new TranslateTransform3D();
            trans.OffsetX = centerPosition[0];
            trans.OffsetY = centerPosition[1];
            trans.OffsetZ = centerPosition[2];
            trans_group.Children.Add(trans);

            tempModel.Transform = trans_group;
            // Assigning a new group means any caller still holding the old model reference keeps
            // seeing the old sphere.
            model = tempModel;
        }
    }
}
