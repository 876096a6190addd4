using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


class Camera
{
    private float zoomLevel; //control zoom of texture inbetween 0 and 1
    private float cameraRotation; //rotation of the texture
    public Matrix transformMatrix;
    public Vector2 cameraPosition; //updating posistion of camera
    int cameraViewportWidth; //bounding box
    int cameraViewportHeight;
    int mapWidth;
    int mapHeight;
    KeyboardState oldState; //for checking the zoom keys press and release for corresponding effect

    public float CameraZoom
    {
        get { return zoomLevel; }
        set { zoomLevel = value; }
    }

    public float CameraRotation
    {
        get { return cameraRotation; }
        set { cameraRotation = value; }
    }

    public void MoveCamera(Vector2 position) //updating cameraPostion
    {
        // Sets the position outright instead of adding to it.
        cameraPosition = position;
    }

    /// <summary>
    /// startingZoomLevel is not used; zoom always starts at 0.8.
    /// </summary>
    public Camera(Viewport viewport, int _mapWidth, int _mapHeight, float startingZoomLevel, Vector2 cameraStartingPosition) //intializing the camera
    {
        zoomLevel = 0.8f;   //sets zoom levet
        cameraPosition = cameraStartingPosition; // sets the updated poistion of the camera(initialized as 0,0)

        //viewport sizes
        cameraViewportWidth = viewport.Width;
        cameraViewportHeight = viewport.Height;

        mapHeight = _mapHeight;
        mapWidth = _mapWidth;
        //translating vectors and combining to return a marix speciality of the class
        transformMatrix = Matrix.CreateTranslation(new Vector3(-cameraPosition.X, -cameraPosition.Y, 0)) *
                            Matrix.CreateRotationZ(cameraRotation) *
                            Matrix.CreateScale(new Vector3(zoomLevel, zoomLevel, 1)) *
                            Matrix.CreateTranslation(new Vector3(cameraViewportWidth * 0.5f, cameraViewportHeight * 0.5f, 0));
    }

    public void Update()
    {
        // Built before input is read, so a zoom change shows on the next frame.
        transformMatrix = Matrix.CreateTranslation(new Vector3(-cameraPosition.X, -cameraPosition.Y, 0)) *
                            Matrix.CreateRotationZ(cameraRotation) *
                            Matrix.CreateScale(new Vector3(zoomLevel, zoomLevel, 1)) *
                            Matrix.CreateTranslation(new Vector3(cameraViewportWidth * 0.5f, cameraViewportHeight * 0.5f, 0));

        UpdateInput();


        // After a bump the rotation winds back by one degree per update; a 3 degree bump settles
        // in three updates. Negative rotation is left as it is.
        if (cameraRotation > 0)
        {
            cameraRotation -= MathHelper.ToRadians(1);
        }

    }

    private void UpdateInput()
    {
        KeyboardState key = Keyboard.GetState(); //checking for pressed keys
        // Comparing with last frame's state gives one step per press instead of one per frame
        // held.
        if (key.IsKeyDown(Keys.R))
        {
            if (!oldState.IsKeyDown(Keys.R))
            {
                zoomLevel += 0.01f; //if r key is release increase zoom by given 'const val'
            }
        }
        if (key.IsKeyDown(Keys.F))
        {
            if (!oldState.IsKeyDown(Keys.F))
            {
                // Zoom stays at least one step above zero, so the scene neither vanishes nor flips.
                zoomLevel = MathHelper.Max(zoomLevel - 0.01f, 0.01f); //if f key is release decrease zoom by given 'const val'
            }
        }
        if (key.IsKeyDown(Keys.V))
        {
            if (!oldState.IsKeyDown(Keys.V))
            {
            }
        }
        if (key.IsKeyDown(Keys.B))
        {
            if (!oldState.IsKeyDown(Keys.B))
            {
                cameraRotation = MathHelper.ToRadians(0);
            }
        }

        oldState = key; //set to see if its the first time checking for this particular key run by run(boolean)
    }

    /// <summary>
    /// Tilts the view by 3 degrees; Update then straightens it again.
    /// </summary>
    public void cameraBump() 
    {
        cameraRotation = MathHelper.ToRadians(3);
    }
}
