/*
 * Wraps one Part, Box, Sphere or Cylinder in a WinForms tree node whose label is that object's
 * name. m_type records which of the four fields is set. Nodes built from nothing or from plain
 * text use NOT_A_TYPE and hold no object.
 */
using System.Windows.Forms;

namespace generator
{
    enum ObjectType
    {
        PART_TYPE,  BOX_TYPE, SPHERE_TYPE, CYLINDER_TYPE, NOT_A_TYPE
    };

    internal class TreeNodePart : TreeNode
    {
        /// <summary>
        /// Selects which of the four fields below is meaningful; each constructor sets only that
        /// one.
        /// </summary>
        public ObjectType m_type;
        public Part m_part;
        public Box m_box;
        public Sphere m_sphere;
        public Cylinder m_cylinder;

        public TreeNodePart(Part part) {
            this.m_part = part;
            this.m_type = ObjectType.PART_TYPE;
            this.Text = m_part.name;
        }

        public TreeNodePart(Box box)
        {
            this.m_box = box;
            this.m_type = ObjectType.BOX_TYPE;
            this.Text = m_box.name;
        }

        public TreeNodePart(Sphere sphere)
        {
            this.m_sphere = sphere;
            m_type = ObjectType.SPHERE_TYPE;
            this.Text = m_sphere.name;
        }

        public TreeNodePart(Cylinder cylinder)
        {
            this.m_cylinder = cylinder;
            this.m_type = ObjectType.CYLINDER_TYPE;
            this.Text = m_cylinder.name;
        }

        /// <summary>
        /// Leaves every object field null.
        /// </summary>
        public TreeNodePart() {

            m_type = ObjectType.NOT_A_TYPE;

        }
        public TreeNodePart(string text)
        {
           
            m_type = ObjectType.NOT_A_TYPE;
            this.Text = text;

        }

        /// <summary>
        /// The label is copied at construction, so this must be called after renaming the wrapped
        /// object. NOT_A_TYPE nodes keep their text unchanged.
        /// </summary>
        public void updateText() {
            switch (m_type)
            {
                case ObjectType.PART_TYPE:
                    this.Text = m_part.name;
                    break;
                case ObjectType.BOX_TYPE:
                    this.Text = m_box.name;
                    break;
                case ObjectType.SPHERE_TYPE:
                    this.Text = m_sphere.name;
                    break;
                case ObjectType.CYLINDER_TYPE:
                    this.Text = m_cylinder.name;
                    break;
                case ObjectType.NOT_A_TYPE:
                    break;
            }

        }
        }
}
