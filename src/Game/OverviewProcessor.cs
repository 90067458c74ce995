/*
 * Runs the exterior view each frame. It dispatches to the cosmos, system or body processor for
 * GameState.zoom 1, 100 or 500, reads the general exterior menu, and eases zoomReal toward
 * targetZoom. The zoom eases one step at most every 40 ms, so it only moves while Process keeps
 * being called. When zoom changes, Sdars is reset before the new level's processor runs.
 */
namespace Game {
    internal class OverviewProcessor {
        /// <summary>
        /// Time of the last zoom step, in ProgramUtil.GetMillis units.
        /// </summary>
        private long lastZoomTime;

        private Beeper beeper;
        private Input input;
        private CosmosProcessor cosmosProcessor;
        private SystemProcessor systemProcessor;
        private BodyProcessor bodyProcessor;

        public OverviewProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;

            cosmosProcessor = new CosmosProcessor(input, beeper);
            systemProcessor = new SystemProcessor(input, beeper);
            bodyProcessor = new BodyProcessor(input, beeper);
        }

        public void Process() {
            long currentTime = ProgramUtil.GetMillis();

            ProcessLocation();
            ProcessPerspectiveControls();
            ProcessTimers(currentTime);
        }

        public void ProcessInBackground() {
            // Only the system level has background work.
            if (GameState.zoom == 100) {
                systemProcessor.ProcessInBackground();
            }
        }

        private void ProcessLocation() {
            if (GameState.zoom != GameState.lastZoom) {
                Sdars.Reset();
                GameState.lastZoom = GameState.zoom;
            }

            // At cosmos level, the current system's timers keep ticking.
            if (GameState.zoom == 1) {
                cosmosProcessor.Process();
                systemProcessor.ProcessTimers(PlayerUtil.GetCurrentSystem(), ProgramUtil.GetMillis());
            }
            else if (GameState.zoom == 100) {
                systemProcessor.Process();
            }
            else if (GameState.inEntity > -1 && GameState.zoom == 500) {
                bodyProcessor.Process();
            }
        }

        private void ProcessPerspectiveControls() {
            if ((!ProgramState.typing) && (!ProgramState.keyLock)) {
                // Action 19 is not offered while the destruction system is on.
                Sdars.availableActions[19] = !GameState.destructionSystemOn;

                switch (Sdars.GetAction(Sdars.EXTERIOR_GENERAL_MENU)) {
                    // Actions 32 to 34 each transition to zoom 1 with their own third argument,
                    // and action 32 resets the bridge first.
                    case 32: {
                        ShipUtil.ResetBridge();
                        GameUtil.Transition(GameState.zoom, 1, 13);
                        break;
                    }
                    case 33: {
                        GameUtil.Transition(GameState.zoom, 1, 14);
                        break;
                    }
                    case 34: {
                        GameUtil.Transition(GameState.zoom, 1, 15);
                        break;
                    }
                }
            }
        }

        private void ProcessTimers(long currentTime) {
            // Each 40 ms step scales zoomReal by 1.25 and snaps to the target once within one
            // factor. From 1 toward 100, twenty steps reach about 86.7. The next step would pass
            // 100, so it snaps to 100 instead.
            if (currentTime >= lastZoomTime + 40) {
                // Any target other than the three levels is forced to 1.
                if (GameState.targetZoom != 1 && GameState.targetZoom != 100 && GameState.targetZoom != 500) {
                    GameState.targetZoom = 1;
                }

                if (GameState.zoomReal * 1.25f < GameState.targetZoom) {
                    GameState.zoomReal *= 1.25f;
                } else if (GameState.zoomReal / 1.25f > GameState.targetZoom) {
                    GameState.zoomReal /= 1.25f;
                } else {
                    GameState.zoomReal = GameState.targetZoom;
                }

                // The truncated value drives dispatch. In-between values such as 86 match no
                // level, so ProcessLocation dispatches nothing until the animation ends.
                GameState.zoom = (int) GameState.zoomReal;
                lastZoomTime = currentTime;
            }
        }
    }
}
