/*
 * Gathers logical pages into one PDF catalog, created from the rendering context and handed back
 * to it when the destination is built.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;


namespace ibex4.destinations.pdf
{
   internal class Destination_PDF : Destination
   {
      private Catalog _catalog;

      public Destination_PDF( RenderingContext rc )
         : base( rc )
      {
         _catalog = new Catalog( rc );
         rc.setCatalog( _catalog );
      }

      public override void addLogicalPageImpl( LogicalPage logicalPage )
      {
         // Each page is added to the catalog made in the constructor, along with the current
         // rendering context.
         _catalog.addPage( getRC(), logicalPage );
      }
   }
}
