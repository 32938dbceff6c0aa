using System.Drawing;
using System.Drawing.Imaging;

class ChessPiece
{
    public enum Types { SISI, SINO, NOSI, NONO };

    private int currentType;
    /// <summary>
    /// The size equals the tile size, so DrawImage draws each tile unscaled.
    /// </summary>
    private Rectangle targetRectangle = new Rectangle(0, 0, 180, 120);
    private Bitmap pieceImage;

    /// <summary>
    /// Type picks the tile at x = type * 180, so 2 reads x 360; all four tiles need a strip at
    /// least 720 by 120 pixels.
    /// </summary>
    public ChessPiece(int type, int xLocation, int yLocation, Bitmap sourceImage)
    {
        // Store the type and location.
        this.currentType = type;
        this.targetRectangle.X = xLocation;
        this.targetRectangle.Y = yLocation;

        // Extract the desired piece from the original bitmap.
        this.pieceImage = sourceImage.Clone(new Rectangle(
            type * 180, 0, 180, 120), PixelFormat.Undefined);
    }

    // Draw this object on the specified graphics object.
    public void Draw(Graphics graphicsObject)
    {
        graphicsObject.DrawImage(this.pieceImage, this.targetRectangle);
    }


    // Returns the object's bounding rectangle
    public Rectangle GetBounds()
    {
        // Rectangle is a value type, so callers get a copy; use SetLocation to move the piece.
        return this.targetRectangle;
    }


    // Changes the object's location on the chessboard
    public void SetLocation(int xLocation, int yLocation)
    {
        this.targetRectangle.X = xLocation;
        this.targetRectangle.Y = yLocation;
    }
}
