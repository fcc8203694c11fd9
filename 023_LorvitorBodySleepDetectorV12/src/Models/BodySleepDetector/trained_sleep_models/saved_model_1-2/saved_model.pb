# Stand-in for the body-sleep V1.2 SavedModel (the trained model is not had here): read by
# stubs/MicrosoftMLTensorFlow, whose stand-in scores each of the 3 stages (Wake, REM, NREM) alike.
outputs 3
