/*
 * Holds one node of a part hierarchy: its name, its parent's name, motion settings and a WPF 3D
 * model group. The constructors fill the position and angle lists with three zeros each.
 * updateModel then rebuilds the model group from the child groups the caller passes in, plus an
 * optional mesh loaded from a XAML file. That mesh is rotated about X, then Y, then Z and moved to
 * modelCenterPosition, after which the whole group, children included, is shifted by
 * originPosition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.IO;

namespace generator
{
    internal class Part
    {

        public enum Axis
        {
            X,
            Y,
            Z
        }
        public string name = "unnamed_part";
        public string parentName = "NULL";//by default "NULL" because the origin bearing node should have no parent
        public bool isRotating = true;
        public Axis movingAxis = Axis.X;
        public List<float> originPosition = new List<float>();
        public float minMovingLimit = float.NaN;
        public float maxMovingLimit = float.NaN;

        public Model3DGroup model = new Model3DGroup();
        public string fileName = "";
        public List<float> modelCenterPosition = new List<float>();
        public List<float> modelEulerAngles = new List<float>();

        /// <summary>
        /// Seeds each three-element list with zeros so updateModel can read indices 0 to 2.
        /// </summary>
        public Part()
        {
            originPosition.Add(0); originPosition.Add(0); originPosition.Add(0);
            parentName = "NULL";
            
            modelCenterPosition.Add(0); modelCenterPosition.Add(0); modelCenterPosition.Add(0);
            modelEulerAngles.Add(0); modelEulerAngles.Add(0); modelEulerAngles.Add(0);
        }
        /// <summary>
        /// Same zero seeding, but links the part to the named parent instead of "NULL".
        /// </summary>
        public Part(string parentNameString)
        {
            originPosition.Add(0); originPosition.Add(0); originPosition.Add(0);
            parentName = parentNameString;
           
            modelCenterPosition.Add(0); modelCenterPosition.Add(0); modelCenterPosition.Add(0);
            modelEulerAngles.Add(0); modelEulerAngles.Add(0); modelEulerAngles.Add(0);
        }
        public void updateModel(List<Model3DGroup> children)
        {
           
            // Clearing first keeps repeated calls from stacking duplicate children.
            model.Children.Clear();
            
            foreach (var item in children)
            {
                    model.Children.Add(item);
                
                
            }

            // An empty fileName skips the mesh file, leaving only the child groups.
            if(fileName != "")
            {
                //Open the transform model file from the file name
                Viewport3D modelViewport;
                // FileMode.Open throws if the file is missing, and the cast throws if the XAML
                // root is not a Viewport3D.
                using (FileStream mystream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    modelViewport = (Viewport3D)(XamlReader.Load(mystream));
                //The viewport will contain a modelVisual3D as the first child, retreive the model group of the modelVisual3D
                Model3DGroup tempModel = new Model3DGroup();
                ModelVisual3D modelVisual = (ModelVisual3D)(modelViewport.Children[0]);

                // Only each child's Content is kept, not that visual's own transform.
                foreach (ModelVisual3D item in modelVisual.Children)
                {
                        tempModel.Children.Add(item.Content);
                    
                   
                }
                modelViewport.Children.Clear();


                // Children run in order: rotate about X, then Y, then Z, in degrees about the
                // world axes through the origin, then translate. For example, with angles (0, 0,
                // 90) and center (5, 0, 0), a mesh point at (1, 0, 0) becomes (0, 1, 0) after the
                // Z turn and ends at (5, 1, 0).
                Transform3DGroup trans_group = new Transform3DGroup();


                //rotations
                RotateTransform3D rotX = new RotateTransform3D();
                AxisAngleRotation3D AxisAngleRotX = new AxisAngleRotation3D();
                AxisAngleRotX.Axis = new Vector3D(1, 0, 0);//x-axis
                AxisAngleRotX.Angle = modelEulerAngles[0];
                rotX.Rotation = AxisAngleRotX;
                trans_group.Children.Add(rotX);

                RotateTransform3D rotY = new RotateTransform3D();
                AxisAngleRotation3D AxisAngleRotY = new AxisAngleRotation3D();
                AxisAngleRotY.Axis = new Vector3D(0, 1, 0);//y-axis
                AxisAngleRotY.Angle = modelEulerAngles[1];
                rotY.Rotation = AxisAngleRotY;
                trans_group.Children.Add(rotY);

                RotateTransform3D rotZ = new RotateTransform3D();
                AxisAngleRotation3D AxisAngleRotZ = new AxisAngleRotation3D();
                AxisAngleRotZ.Axis = new Vector3D(0, 0, 1);//z-axis
                AxisAngleRotZ.Angle = modelEulerAngles[2];
                rotZ.Rotation = AxisAngleRotZ;
                trans_group.Children.Add(rotZ);



                //translation
                TranslateTransform3D trans = new TranslateTransform3D();
                trans.OffsetX = modelCenterPosition[0];
                trans.OffsetY = modelCenterPosition[1];
                trans.OffsetZ = modelCenterPosition[2];
                trans_group.Children.Add(trans);

                // Covers only the file mesh, not the child groups added above.
                tempModel.Transform = trans_group;
                model.Children.Add(tempModel);
            }







            // Set on the outer group, so originPosition shifts the file mesh and every child group
            // together.
            Transform3DGroup tran3Dg = new Transform3DGroup();
            TranslateTransform3D tra3D = new TranslateTransform3D();
            tra3D.OffsetX = originPosition[0];
            tra3D.OffsetY = originPosition[1];
            tra3D.OffsetZ = originPosition[2];

            tran3Dg.Children.Add(tra3D);
            model.Transform = tran3Dg;

        }


    }
}
