using UnityEngine;


public static class ImagesSlicer
{
  public static Texture2D[ , ] GetSlices(Texture2D image,
                                         int blocksPerLine_x,
                                         int blocksPerLine_y)
  {
    int smaller_image_dimension = Mathf.Min(image.width,
                                            image.height);

    // Square tiles use the smaller side over the x count, or the height over the y count where
    // that is less: a 300x200 image with 4 per line gives 50-pixel tiles, and a 300x300 image
    // 3 across and 4 down gives 75-pixel tiles.
    int width_individual_block = Mathf.Min(smaller_image_dimension
                                            / blocksPerLine_x,
                                           image.height / blocksPerLine_y);
                                    
    Texture2D[ , ] blocks = new Texture2D[blocksPerLine_x,
                                          blocksPerLine_y];
    
    for (int y = 0; y < blocksPerLine_y; ++ y)
    {
      for (int x = 0; x < blocksPerLine_x; ++ x)
      {
        Texture2D block = new Texture2D(width_individual_block,
                                        width_individual_block);

        // Stops edges bleeding from the opposite side.
        block.wrapMode = TextureWrapMode.Clamp;
         
        // Pixel rows count from the bottom, so y = 0 reads the top strip.
        block.SetPixels(image.GetPixels(x * width_individual_block,
                                        (image.height -
                                         width_individual_block) -
                                        y * width_individual_block,
                                        width_individual_block,
                                        width_individual_block
        ));
        block.Apply();

        blocks[x, y] = block;
      }
    }

    return blocks;
  }
}
