// Stand-in for the maker's Dorvodor.IQ.Graph.LineGraph: a control that paints its GraphAreas
// (plots, axes, overlay objects) with GDI+.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.IQ.Graph
{
    public class LineGraph : Control
    {
        private readonly GraphAreaCollection graphAreas;
        private BorderStyle borderStyle = BorderStyle.None;

        public LineGraph()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.graphAreas = new GraphAreaCollection(this);
            this.BackColor = Color.White;
        }

        public GraphAreaCollection GraphAreas
        {
            get { return this.graphAreas; }
        }

        public BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                this.borderStyle = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
            foreach (GraphArea area in this.graphAreas)
            {
                area.Draw(e.Graphics);
            }

            if (this.borderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.Black, this.borderStyle == BorderStyle.Fixed3D ? ButtonBorderStyle.Inset : ButtonBorderStyle.Solid);
            }

            base.OnPaint(e);
        }
    }

    public class GraphAreaCollection : Collection<GraphArea>
    {
        private readonly LineGraph owner;

        internal GraphAreaCollection(LineGraph owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, GraphArea item)
        {
            item.Owner = this.owner;
            base.InsertItem(index, item);
            this.owner.Invalidate();
        }

        protected override void SetItem(int index, GraphArea item)
        {
            item.Owner = this.owner;
            base.SetItem(index, item);
            this.owner.Invalidate();
        }
    }
}
